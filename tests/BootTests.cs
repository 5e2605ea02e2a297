/*
 * Tests the boot path and engine-side services on a fresh save, with no menu clicks. They cover
 * the main menu's starting coins, gems, level, energy icons and music, and the menu camera path's
 * rotation. They also cover persistence of a spent amount across GameRun.Restart with the same
 * data folder, the AudioManager's timing of delays, fades, pause and resume, the DataReader's
 * parsing of test tables, and a DataManager call that must leave the level lists unchanged.
 */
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
        Assert.Equal(MenuUIManager.UIState.MainMenuState, GameRun.Find<MenuUIManager>().CurrentState);
        UITopMenu top = GameRun.Find<UITopMenu>();
        Assert.Equal(PlayerDataManager.StartCoinsOne.ToString(), top.CoinsLabel.text);
        Assert.Equal(PlayerDataManager.StartCoinsTwo.ToString(), top.GemsLabel.text);
        Assert.Equal("1", top.LevelLabel.text);
        // A new save shows half of MaxEnergy as active icons.
        Assert.Equal(PlayerDataManager.MaxEnergy / 2, top.EnergyIcons.Count(icon => icon.activeInHierarchy));
        AudioSource music = EngineLoop.SceneObjects().Select(o => o.GetComponent<AudioSource>()).First(s => s != null && s.isPlaying);
        Assert.Equal(AudioManager.BG_MUSIC_MENU, music.clip.name);
        // The menu camera's path, its first node pitched slightly up (raw 355) and the next down (5), stays upright.
        CameraPath path = GameRun.Find<CameraPath>();
        path.transform.Find("Node_0").rotation = Quaternion.Euler(-5f, 20f, 0f);
        path.InitCurve(false);
        Vector3 position = Vector3.zero;
        Quaternion rotation = Quaternion.identity;
        // A y above 0.99 for the rotated up vector allows a roll or pitch of about 8 degrees at
        // most, since the arccosine of 0.99 is about 8.1 degrees.
        path.Evaluate(0.25f, ref position, ref rotation);
        Assert.True((rotation * Vector3.up).y > 0.99f);

        PlayerDataManager.UseCoinsOne(300);
        PlayerDataManager.Save();
        // The coins are spent and saved before the restart, so the new run with the same folder
        // must read them back: the label shows StartCoinsOne minus 300.
        GameRun.Restart(data);
        Assert.Equal((PlayerDataManager.StartCoinsOne - 300).ToString(), GameRun.Find<UITopMenu>().CoinsLabel.text);
    }

    /// <summary>
    /// Returns null when nothing is playing that clip, which lets the checks below combine absences
    /// with ??.
    /// </summary>
    static AudioSource Playing(string clip) => EngineLoop.SceneObjects().Select(o => o.GetComponent<AudioSource>()).FirstOrDefault(s => s != null && s.isPlaying && s.clip.name == clip);

    [Fact]
    public void TheAudioManagerDelaysMusicFadesAtTheEndResumesWhatPlayedAndResetsPitch()
    {
        GameRun.Start();
        GameRun.Run("wait 5");
        AudioManager audio = GameRun.Find<AudioManager>();
        audio.PlaySoundOneShot("UI_beep", 1.5f, 1f);
        GameRun.Run("wait 1.1");
        audio.PlaySound("UI_beep");
        // After a one-shot made with other arguments, a plain PlaySound of the same clip must play
        // at pitch 1.
        Assert.Equal(1f, Playing("UI_beep").pitch);

        audio.PlayMusic("bgm_gethigh", false, 0f, 0f, 0.5f);
        GameRun.Run("wait 0.3");
        // Not yet playing at 0.3 s but playing at 0.6 s brackets the 0.5 s start delay given as
        // the last argument.
        Assert.Null(Playing("bgm_gethigh"));
        GameRun.Run("wait 0.3");
        Assert.NotNull(Playing("bgm_gethigh"));

        audio.PlaySound("UI_success", false, 0f, 0.5f, 0f); // a 1 s clip, its last 0.5 s faded
        GameRun.Run("wait 0.3");
        Assert.Equal(1f, Playing("UI_success").volume);
        GameRun.Run("wait 0.45");
        // At 0.75 s the sound is 0.25 s into its 0.5 s fade, so a volume between 0.1 and 0.6 is
        // accepted.
        Assert.InRange(Playing("UI_success").volume, 0.1f, 0.6f);

        audio.Pause(); // the menu music loops: resumed once, not after it was stopped
        audio.Resume();
        audio.Stop(AudioManager.BG_MUSIC_MENU);
        audio.PlaySound("UI_success");
        // The 1.1 s wait outlasts the 1 s clip. The Pause and Resume that follow must therefore
        // restart neither it nor the menu music stopped above.
        GameRun.Run("wait 1.1");
        audio.Pause();
        audio.Resume();
        Assert.Null(Playing(AudioManager.BG_MUSIC_MENU) ?? Playing("UI_success"));
    }

    [Fact]
    public void TheTableReadersTakeAFinalNewlineAHeaderAndCarriageReturns()
    {
        GameRun.Start();
        const string data = "../../tests/Data/"; // tables masked as the game's, each ending with a newline
        Dictionary<string, List<string>> paths = DataReader.LoadDynamicLoadPath(data + "DynamicLoadPath");
        Assert.Equal(new[] { "Deer_skin", "Deer_call" }, paths["ForestDeer"]);
        // A row with no entries gives an empty list rather than a missing key.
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
        // The level list for the Advanced region is counted before and after the call, and the
        // count must match.
        DataManager.testValue(false);
        Assert.Equal(advanced, DataManager.GetLevelDataList("Advanced", LevelData.MissionMode.LevelMode).Count);
    }
}
