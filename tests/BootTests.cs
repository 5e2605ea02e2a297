using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void MainSceneBootsToTheMainMenuAndASecondRunKeepsTheSave()
    {
        string data = GameRun.Start();
        GameRun.Run("wait 5");
        Assert.Equal(MenuUIManager.UIState.MainMenuState, GameRun.Find<MenuUIManager>().UIState_0);
        UITopMenu top = GameRun.Find<UITopMenu>();
        Assert.Equal(PlayerDataManager.StartCoinsOne.ToString(), top.CoinsLabel.text);
        Assert.Equal(PlayerDataManager.StartCoinsTwo.ToString(), top.GemsLabel.text);
        Assert.Equal("1", top.uilabel_2.text);
        Assert.Equal(PlayerDataManager.MaxEnergy / 2, top.EnergyIcons.Count(icon => icon.activeInHierarchy));
        AudioSource music = EngineLoop.SceneObjects().Select(o => o.GetComponent<AudioSource>()).First(s => s != null && s.isPlaying);
        Assert.Equal(AudioManager.string_0, music.clip.name);

        PlayerDataManager.UseCoinsOne(300);
        PlayerDataManager.Save();
        GameRun.Restart(data);
        Assert.Equal((PlayerDataManager.StartCoinsOne - 300).ToString(), GameRun.Find<UITopMenu>().CoinsLabel.text);
    }

    [Fact]
    public void TheTableReadersTakeAFinalNewlineAHeaderAndCarriageReturns()
    {
        GameRun.Start();
        const string data = "../../tests/Data/"; // tables masked as the game's, each ending with a newline
        Dictionary<string, List<string>> paths = DataReader.LoadDynamicLoadPath(data + "DynamicLoadPath");
        Assert.Equal(new[] { "Deer_skin", "Deer_call" }, paths["ForestDeer"]);
        Assert.Empty(paths["DesertBear"]);
        Dictionary<string, List<string>> resources = DataReader.LoadRegionResources(data + "RegionData", out List<RegionData> regions);
        Assert.Equal(new[] { "Advanced", "Expert" }, regions.Select(r => r.RegionName));
        Assert.Equal(new[] { "Desert", "Expert_map" }, resources["Expert"]);
        DataReader.LoadTable(data + "Language", out Dictionary<string, string> texts); // a header line, then the texts
        Assert.Equal(new Dictionary<string, string> { ["play"] = "Play", ["shop"] = "Shop" }, texts);
        Assert.Equal(new[] { "Deer", "Bear" }, DataReader.LoadList<string>(data + "ListData")); // CR LF line ends
    }

    [Fact]
    public void TheLevelSimulationLeavesTheRegionsLevelLists()
    {
        GameRun.Start();
        int advanced = DataManager.GetLevelDataList("Advanced", LevelData.MissionMode.LevelMode).Count;
        DataManager.testValue(false);
        Assert.Equal(advanced, DataManager.GetLevelDataList("Advanced", LevelData.MissionMode.LevelMode).Count);
    }
}
