using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class MissionTests
{
    [Fact]
    public void ARegionDownloadsThroughTheServerAndItsMissionStarts()
    {
        int port = GameRun.FreePort();
        using CdnServer cdn = new CdnServer(port);
        DownLoadManager.TEST_DOWNLOAD_URL = "http://127.0.0.1:" + port + "/";
        Boot(("region_open_Expert", 1), ("current_region", "Expert"));
        GameRun.Run("click UI Root/MainMenu/Play");
        Assert.Equal("CANCEL", GameRun.Find<UIShowMissionMenu>().ButtonInfoLabel.text);
        Assert.True(GameRun.Until(() => GameRun.Find<UIShowMissionInfo>() != null));
        EngineLoop.Step();
        Assert.Equal(1f, GameRun.Find<UIShowMissionMenu>().DownLoadProgress.fillAmount);
        string folder = Path.Combine(Application.persistentDataPath, AssetManager.VersionFileBaseName, "0002", "Regions");
        string[] files = Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName);
        Array.Sort(files);
        Assert.Equal(new[] { "Desert.unity3d", "Expert_map.unity3d" }, files);

        GameRun.Run("click UI Root/Mission/MissionInfo/GoHunting", "click UI Root/TopMenu/MissionTips/Accept", "wait 2");
        Assert.Equal(PlayerDataManager.MaxEnergy - 1, PlayerDataManager.GetPlayerEnergy());
        Assert.Equal("Desert", SingletonDontDestoryUnity<GameManger>.Prop_0.String_0);
    }

    [Fact]
    public void WithoutTheServerTheFailureDialogShowsAndNothingIsSpent()
    {
        DownLoadManager.TEST_DOWNLOAD_URL = "http://127.0.0.1:" + GameRun.FreePort() + "/";
        Boot(("region_open_Master", 1), ("current_region", "Master"));
        GameRun.Run("click UI Root/MainMenu/Play");
        Assert.True(GameRun.Until(() => GameRun.Find<UiDialog>() != null));
        Assert.Null(GameRun.Find<UIShowMissionInfo>());
        Assert.Equal(PlayerDataManager.MaxEnergy, PlayerDataManager.GetPlayerEnergy());
        Assert.Empty(Directory.GetFiles(Path.Combine(Application.persistentDataPath, AssetManager.VersionFileBaseName), "*", SearchOption.AllDirectories));
    }

    [Fact]
    public void ModesOpenWithThePlayerLevelAndFinishedTrialsOpenTheNextRegion()
    {
        Boot(("player_level", 2));
        GameRun.Run("click UI Root/MainMenu/Play", "click UI Root/Mission/Page0/Map/ModeB");
        Assert.Equal(0, PlayerDataManager.GetCurrentSelectMission("Advanced"));
        Assert.False(PlayerDataManager.GetCurrentRegionState("Expert"));

        PlayerPrefs.SetInt("player_level", 3);
        SingletonUnity<MenuUIManager>.Prop_0.SetState1(MenuUIManager.UIState.ShowMissionState);
        GameRun.Run("click UI Root/Mission/Page0/Map/ModeB", "click UI Root/Mission/Page0/Map/ModeD");
        Assert.Equal(1, PlayerDataManager.GetCurrentSelectMission("Advanced")); // B opens at level 3, D at 4

        // The last trial of the region is won.
        GameManger game = SingletonDontDestoryUnity<GameManger>.Prop_0;
        game.LevelManager_0.LevelData_0 = game.LevelManager_0.GetCurrentMissionByMode("Advanced", LevelData.MissionMode.LevelMode);
        new GameObject("UI").AddComponent<GameInUIManager>();
        new GameObject("Camera").AddComponent<Camera>().gameObject.AddComponent<PlayerCamera>();
        new GameObject("View").AddComponent<ViewManager>();
        game.LevelInternalEnd(LevelManager.LevelState.SUCCESS);
        Assert.True(PlayerDataManager.GetCurrentRegionState("Expert"));
        Assert.False(PlayerDataManager.GetCurrentRegionState("Master"));
    }

    [Fact]
    public void TheNextRegionDialogMovesThere()
    {
        Boot(("region_progress_AdvancedLevelMode", 4), ("region_open_Expert", 1));
        GameRun.Run("click UI Root/MainMenu/Play", "click UI Root/UIDialog(Clone)/Yes");
        Assert.Equal("Expert", PlayerDataManager.GetCurrentRegionName());
        Assert.Equal("Expert Hunter", GameRun.Find<UIShowMissionMenu>().LeftRegionName.text);

        Boot(("region_progress_AdvancedLevelMode", 4), ("region_open_Expert", 1));
        SingletonUnity<MenuUIManager>.Prop_0.SetState1(MenuUIManager.UIState.ShowWeaponState);
        GameRun.Run("click UI Root/UIDialog(Clone)/Yes");
        Assert.Equal("Expert", PlayerDataManager.GetCurrentRegionName());
        Assert.Equal(MenuUIManager.UIState.ShowMissionState, SingletonUnity<MenuUIManager>.Prop_0.UIState_0);
    }

    // A player past the tutorial (trials 1-3 done), with these saved values, on the main menu.
    private static void Boot(params (string key, object value)[] prefs)
    {
        string data = GameRun.Start();
        PlayerPrefs.SetInt("game_helper", 3);
        PlayerPrefs.SetInt("region_progress_AdvancedLevelMode", 3);
        foreach ((string key, object value) in prefs)
        {
            if (value is int number) PlayerPrefs.SetInt(key, number);
            else PlayerPrefs.SetString(key, (string)value);
        }
        PlayerPrefs.Save();
        GameRun.Start(data: data);
        GameRun.Run("wait 5");
    }
}
