using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // A player past the tutorials (level 3, 250 XP) starts a mission of the Forest.
    private static LevelManager Play(string levelName = "Advanced_Bounty_1")
    {
        GameRun.Start();
        PlayerPrefs.SetInt("game_helper", 3);
        PlayerPrefs.SetInt("region_progress_AdvancedLevelMode", 3);
        PlayerPrefs.SetInt("player_level", 3);
        PlayerPrefs.SetInt("player_xp", 250);
        GameManger game = SingletonDontDestoryUnity<GameManger>.Prop_0;
        game.SetLevel(DataManager.GetLevelData(levelName));
        GameRun.Run("wait 8", "click UI Root(Clone)/Preview/Start", "wait 1");
        Assert.Equal("Forest", game.String_0);
        return game.LevelManager_0;
    }

    // The live deer, nearest first (no other stands between the camera and the first).
    private static Animal[] Deer()
    {
        Vector3 camera = SingletonUnity<PlayerCamera>.Prop_0.transform.position;
        return ListedUnity<Animal>.List_0.Where(a => a.IsAlive && a.Data.AnimalName == "Deer").OrderBy(a => (a.Position - camera).sqrMagnitude).ToArray();
    }

    // Turns the animal broadside to the camera, aims at the part and fires with the HUD's button.
    private static Animal.ShotInfo Shoot(Animal animal, string part)
    {
        Transform camera = SingletonUnity<PlayerCamera>.Prop_0.transform;
        animal.transform.rotation = Quaternion.LookRotation(Vector3.Cross(Vector3.up, animal.Position - camera.position));
        camera.LookAt(animal.BodyRender.transform.Find(part).position);
        GameRun.Run("click UI Root(Clone)/Play/Shot", "wait 0.4");
        return animal.GetLastShotInfo(false);
    }

    [Fact]
    public void AMissAlertsTheHerdABodyShotWoundsAndAHeadShotKills()
    {
        LevelManager level = Play();
        Transform camera = SingletonUnity<PlayerCamera>.Prop_0.transform;
        camera.rotation = Quaternion.Euler(30f, 180f, 0f);
        GameRun.Run("click UI Root(Clone)/Play/Shot", "wait 0.4");
        Assert.All(Deer(), a => Assert.IsType<Vigilance>(a.FSMState_0));

        Animal deer = Deer()[0];
        Animal.ShotInfo shot = Shoot(deer, "Body");
        Assert.Equal("Body", shot.bodyData.BodyName);
        Assert.Equal(60f, shot.damage);
        Assert.True(deer.IsAlive);
        Assert.Equal(0.4f, deer.HealthRatio, 3);
        Assert.Equal(0, level.Int32_0);

        shot = Shoot(deer, "Head");
        Assert.Equal("Head", shot.bodyData.BodyName);
        Assert.Equal(180f, shot.damage);
        Assert.Equal(300f * 3 + 300f, shot.needKillValue);
        Assert.False(deer.IsAlive);
        Assert.Equal(1, level.Int32_0);
        Assert.Equal(LevelManager.LevelState.NONE, level.CurrentLeveState);
    }

    [Fact]
    public void TheGoalKillShowsTheKillCameraAndTheLastTrialPaysAndOpensTheNextRegion()
    {
        LevelManager level = Play("Advanced_Trial_4"); // 3 of 4 deer, 2 ducks around
        Shoot(Deer()[0], "Head");
        Shoot(Deer()[0], "Head");
        Assert.False(SingletonUnity<PlayerCamera>.Prop_0.IsDoingLastShow());
        Shoot(Deer()[0], "Lung");
        Assert.True(SingletonUnity<PlayerCamera>.Prop_0.IsDoingLastShow());
        GameRun.Run("wait 6");
        Assert.Equal(LevelManager.LevelState.SUCCESS, level.CurrentLeveState);
        GameEndControl end = GameRun.Find<GameEndControl>();
        Assert.Equal(LocalizationText.GetLocalizeTextByKey("MissionComplete"), end.UIResoultTitleLabel.text);
        Assert.StartsWith("+ 600", end.animaNumLabel1.text); // the lung bonus: 300 x 2 - 300
        Assert.Equal("4200", end.UITotalScoreLabel.text); // 900 + 2 x 1200 (head) + 900 (lung)
        Assert.Equal(4, PlayerDataManager.GetPlayerLevel()); // 250 + 150 XP
        Assert.NotNull(GameRun.Find<UIPlayerLevelUp>());
        Assert.Equal(PlayerDataManager.StartCoinsOne + 4200 + PlayerDataManager.GetPlayerLevelupReward(), PlayerDataManager.GetCurrentCoinsOne());
        Assert.Equal(4, PlayerDataManager.GetRegionLevelProgress("AdvancedLevelMode"));
        Assert.True(PlayerDataManager.GetCurrentRegionState("Expert"));

        GameRun.Run("click UI Root(Clone)/End/Next", "wait 6");
        Assert.Equal(MenuUIManager.UIState.ShowWeaponState, GameRun.Find<MenuUIManager>().UIState_0);
    }

    [Fact]
    public void TimeRunningOutFailsTheLevelWhichCanBeRetriedOrLeft()
    {
        LevelManager level = Play();
        GameRun.Run("wait 121");
        Assert.Equal(LevelManager.LevelState.Lost, level.CurrentLeveState);
        Assert.Equal(LocalizationText.GetLocalizeTextByKey("MissionFail"), GameRun.Find<GameEndControl>().UIResoultTitleLabel.text);
        Assert.Equal(PlayerDataManager.StartCoinsOne, PlayerDataManager.GetCurrentCoinsOne());
        Assert.Equal(250, PlayerPrefs.GetInt("player_xp"));

        GameRun.Run("wait 2", "click UI Root(Clone)/End/Retry", "wait 6");
        Assert.NotNull(GameRun.Find<GameInPreviewControl>());
        Assert.Equal(PlayerDataManager.MaxEnergy - 2, PlayerDataManager.GetPlayerEnergy());
        GameRun.Run("click UI Root(Clone)/Preview/Start", "wait 121", "wait 3", "click UI Root(Clone)/End/Exit", "wait 6");
        Assert.Equal(MenuUIManager.UIState.ShowMissionState, GameRun.Find<MenuUIManager>().UIState_0);
    }
}
