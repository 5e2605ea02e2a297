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
}
