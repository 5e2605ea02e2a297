/*
 * Tests the mission menu and the asset downloads it depends on. Tests that need region bundles
 * start a local CDN server with GameRun.Cdn in a using statement, so it is disposed when the test
 * ends; one test starts none in order to see the failure dialog. Other tests check which modes
 * open at a player level, the weapon-type hint, and the dialog for moving to the next region. The
 * last test drives FileDownLoad directly, including against raw TCP listeners that take a
 * connection and never answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class MissionTests
{
    [Fact]
    public void ARegionDownloadsThroughTheServerAndItsMissionStarts()
    {
        using CdnServer cdn = GameRun.Cdn();
        // The Expert region is saved as open and selected, so Play starts its download.
        GameRun.Menu(("region_open_Expert", 1), ("current_region", "Expert"));
        GameRun.Run("click UI Root/MainMenu/Play");
        GameRun.Run("call DownLoadManager.OnApplicationPause false"); // the phone's first pause event may be a resume
        // While the download runs, the mission button reads CANCEL.
        Assert.Equal("CANCEL", GameRun.Find<UIShowMissionMenu>().ButtonInfoLabel.text);
        GameRun.Run("wait 10"); // frames keep to real time while the files download and unpack; 500 frames run flat out would not
        Assert.NotNull(GameRun.Find<UIShowMissionInfo>());
        Assert.Equal(1f, GameRun.Find<UIShowMissionMenu>().DownLoadProgress.fillAmount);
        // Downloaded bundles land in the Regions folder under the versioned base folder in
        // persistent data.
        string folder = Path.Combine(Application.persistentDataPath, AssetManager.VersionFileBaseName, "0002", "Regions");
        string[] files = Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName);
        // Sorted so the comparison does not depend on directory order.
        Array.Sort(files);
        Assert.Equal(new[] { "Desert.unity3d", "Expert_map.unity3d" }, files);
        AssetManager assets = SingletonDontDestoryUnity<AssetManager>.Instance;
        AssetBase[] bundles = { assets.GetAsset("Desert"), assets.GetAsset("Expert_map") };
        // Each downloaded bundle loads.
        Assert.All(bundles, bundle => Assert.True(bundle.Load()));
        // The unload is asynchronous, so the check after it waits 0.1 s.
        assets.DestoryAysn(new List<AssetBase>(bundles));
        GameRun.Run("wait 0.1");
        Assert.All(bundles, bundle => Assert.False(bundle.IsLoaded)); // each one unloaded

        // Going hunting and accepting the tips costs one energy and sets Desert as the next scene.
        GameRun.Run("click UI Root/Mission/MissionInfo/GoHunting", "click UI Root/TopMenu/MissionTips/Accept");
        Assert.True(GameRun.Wait(() => GameRun.Find<EmptyLoading>() != null));
        GameRun.Run("wait 0.04"); // the loading screen hides its dots, then shows them one by one
        Assert.NotNull(GameRun.At("UI Root/Loading/Dots/Dot_0"));
        Assert.Equal(PlayerDataManager.MaxEnergy - 1, PlayerDataManager.GetPlayerEnergy());
        Assert.Equal("Desert", GameManger.Instance.NextSceneName);
    }

    [Fact]
    public void WithoutTheServerTheFailureDialogShowsAndNothingIsSpent()
    {
        // Passing false starts no server, so downloads fail.
        GameRun.Cdn(false);
        GameRun.Menu(("region_open_Master", 1), ("current_region", "Master"));
        GameRun.Run("click UI Root/MainMenu/Play");
        Assert.True(GameRun.Until(() => GameRun.Find<UiDialog>() != null));
        Assert.Null(GameRun.Find<UIShowMissionInfo>());
        // Nothing is spent on failure: the energy is still at the maximum and no file exists
        // anywhere under the versioned folder.
        Assert.Equal(PlayerDataManager.MaxEnergy, PlayerDataManager.GetPlayerEnergy());
        Assert.Empty(Directory.GetFiles(Path.Combine(Application.persistentDataPath, AssetManager.VersionFileBaseName), "*", SearchOption.AllDirectories));
    }

    [Fact]
    public void ModesOpenWithThePlayerLevel()
    {
        // At player level 2, clicking mode B changes nothing: the selected mission stays 0 and
        // Expert stays closed.
        GameRun.Menu(("player_level", 2));
        GameRun.Run("click UI Root/MainMenu/Play", "click UI Root/Mission/Page0/Map/ModeB");
        Assert.Equal(0, PlayerDataManager.GetCurrentSelectMission("Advanced"));
        Assert.False(PlayerDataManager.GetCurrentRegionState("Expert"));

        PlayerPrefs.SetInt("player_level", 3);
        // Entering the mission state again rebuilds the map for player level 3.
        MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShowMissionState);
        GameRun.Run("click UI Root/Mission/Page0/Map/ModeB", "click UI Root/Mission/Page0/Map/ModeD");
        Assert.Equal(1, PlayerDataManager.GetCurrentSelectMission("Advanced")); // B opens at level 3, D at 4
    }

    [Fact]
    public void TheTipsTellAWeaponOfAnotherTypeTheTypeNeeded()
    {
        GameRun.Menu(("weapon_state_AR_1_S1", "1"), ("current_use_weapon_", "AR_1_S1")); // strong enough, but not a rifle
        GameRun.Run("click UI Root/MainMenu/Play", "wait 1", "click UI Root/Mission/MissionInfo/GoHunting");
        // The first tips item names the weapon type the mission needs.
        Assert.Equal("Rifle", GameRun.Text("UI Root/TopMenu/MissionTips/Items/Item_0/Label"));
    }

    [Fact]
    public void TheNextRegionDialogMovesThere()
    {
        // With progress 6 and Expert open, Play brings up a dialog; Yes moves to Expert and the
        // left label shows its display name.
        GameRun.Menu(("region_progress_AdvancedLevelMode", 6), ("region_open_Expert", 1));
        GameRun.Run("click UI Root/MainMenu/Play", "click UI Root/UIDialog(Clone)/Yes");
        Assert.Equal("Expert", PlayerDataManager.GetCurrentRegionName());
        Assert.Equal("Expert Hunter", GameRun.Find<UIShowMissionMenu>().LeftRegionName.text);

        GameRun.Menu(("region_progress_AdvancedLevelMode", 6), ("region_open_Expert", 1));
        // The same dialog on the weapon screen also moves to Expert and switches the menu to the
        // mission screen.
        MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShowWeaponState);
        GameRun.Run("click UI Root/UIDialog(Clone)/Yes");
        Assert.Equal("Expert", PlayerDataManager.GetCurrentRegionName());
        Assert.Equal(MenuUIManager.UIState.ShowMissionState, MenuUIManager.Instance.CurrentState);
    }

    [Fact]
    public void ADownloaderUsedAgainReportsOnlyItsOwnRun()
    {
        using CdnServer cdn = GameRun.Cdn();
        GameRun.Start();
        string url = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset("Desert").ResourcePath;
        string file = Path.Combine(Application.persistentDataPath, "download");
        FileDownLoad download = new FileDownLoad(); // a failed download, then a good one
        // A missing path sets Error; the good run that follows clears it, so Error belongs to the
        // latest run only.
        download.DownLoadFile(url + "_missing", file);
        Assert.True(GameRun.Until(() => !download.IsDownloading));
        Assert.NotEmpty(download.Error);
        download.DownLoadFile(url, file);
        Assert.True(GameRun.Until(() => !download.IsDownloading));
        Assert.Empty(download.Error);

        // Servers that take a request and never answer: the cancelled run fails while the next one waits.
        TcpListener first = new TcpListener(IPAddress.Loopback, 0), second = new TcpListener(IPAddress.Loopback, 0);
        // Port 0 lets the system pick a free port for each listener.
        first.Start();
        second.Start();
        download.DownLoadFile("http://" + first.LocalEndpoint + "/", file);
        // Pending turns true once the download's connection to the first listener is queued.
        Assert.True(GameRun.Until(first.Pending));
        download.CancelDownLoad();
        download.DownLoadFile("http://" + second.LocalEndpoint + "/", file);
        // Stopping the first listener makes the cancelled run fail; its failure must not show on
        // the new run.
        first.Stop();
        // After a real second the second run is still downloading, with no error.
        System.Threading.Thread.Sleep(1000);
        Assert.True(download.IsDownloading);
        Assert.Empty(download.Error);
        // Stopping the second listener ends the run.
        second.Stop();
        Assert.True(GameRun.Until(() => !download.IsDownloading));
    }
}
