/*
 * Plays ordinary levels to their end: damage and kills by body part, the goal kill with its camera
 * and rewards, the rating prompt, and a level lost on time that is then retried and left. Each
 * test loads a level with GameRun.Level and optional saved values, then reads the level manager,
 * the player data and the end screen.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void ABodyShotWoundsAndAHeadShotKills()
    {
        LevelManager level = GameRun.Level("Advanced_Bounty_1");
        // Loading the level sets the next scene to Forest.
        Assert.Equal("Forest", GameManger.Instance.NextSceneName);
        Animal deer = GameRun.Animals("Deer")[0];
        Animal.ShotInfo shot = GameRun.Shoot(deer, "Body");
        Assert.Equal("Body", shot.bodyData.BodyName);
        // 60 damage leaves a health ratio of 0.4, so the deer starts with 100 health.
        Assert.Equal(60f, shot.damage);
        Assert.True(deer.IsAlive);
        Assert.Equal(0.4f, deer.HealthRatio, 3);
        Assert.Equal(0, level.KillCount);

        shot = GameRun.Shoot(deer, "Head");
        Assert.Equal("Head", shot.bodyData.BodyName);
        // The head shot does 180 damage and reaches the 300 x 3 + 300 = 1200 kill value.
        Assert.Equal(180f, shot.damage);
        Assert.Equal(300f * 3 + 300f, shot.needKillValue);
        Assert.False(deer.IsAlive);
        Assert.Equal(1, level.KillCount);
        // One kill does not end the level, so its state stays NONE.
        Assert.Equal(LevelManager.LevelState.NONE, level.CurrentLeveState);
    }

    [Fact]
    public void TheGoalKillShowsTheKillCameraAndTheLastTrialPaysAndOpensTheNextRegion()
    {
        // Progress 5 is saved going into the sixth trial, so winning it moves the progress on.
        LevelManager level = GameRun.Level("Advanced_Trial_6", ("region_progress_AdvancedLevelMode", 5)); // 3 of 4 deer, 2 ducks around
        // Each shot aims at the first deer GameRun.Animals returns. After two head shots the kill
        // camera has not started.
        GameRun.Shoot(GameRun.Animals("Deer")[0], "Head");
        GameRun.Shoot(GameRun.Animals("Deer")[0], "Head");
        Assert.False(PlayerCamera.Instance.IsDoingLastShow());
        GameRun.Shoot(GameRun.Animals("Deer")[0], "Lung");
        // The lung shot is the goal kill and starts the last-show camera.
        Assert.True(PlayerCamera.Instance.IsDoingLastShow());
        GameRun.Run("wait 6");
        Assert.Equal(LevelManager.LevelState.SUCCESS, level.CurrentLeveState);
        GameEndControl end = GameRun.Find<GameEndControl>();
        Assert.Equal(LocalizationText.GetLocalizeTextByKey("MissionComplete"), end.UIResoultTitleLabel.text);
        Assert.StartsWith("+ 600", end.animaNumLabel1.text); // the lung bonus: 300 x 2 - 300
        Assert.Equal("4200", end.UITotalScoreLabel.text); // 900 + 2 x 1200 (head) + 900 (lung)
        Assert.Equal(4, PlayerDataManager.GetPlayerLevel()); // 250 + 150 XP
        Assert.NotNull(GameRun.Find<UIPlayerLevelUp>());
        // The coin total grows by the level's 4200 score plus the level-up reward.
        Assert.Equal(PlayerDataManager.StartCoinsOne + 4200 + PlayerDataManager.GetPlayerLevelupReward(), PlayerDataManager.GetCurrentCoinsOne());
        // Progress goes from 5 to 6. That opens the Expert region, while Master stays closed.
        Assert.Equal(6, PlayerDataManager.GetRegionLevelProgress("AdvancedLevelMode"));
        Assert.True(PlayerDataManager.GetCurrentRegionState("Expert"));
        Assert.False(PlayerDataManager.GetCurrentRegionState("Master"));

        // Next leads to the menu's weapon screen.
        GameRun.Run("click UI Root(Clone)/End/Next", "wait 6");
        Assert.Equal(MenuUIManager.UIState.ShowWeaponState, GameRun.Find<MenuUIManager>().CurrentState);
    }

    [Fact]
    public void WinningTheFifthTrialOfARegionAsksForARating()
    {
        PlayerDataManager.ResultScreenCount = 0; // no advert is due on this results screen
        // Progress 4 and zero XP are saved going into the fifth trial.
        GameRun.Level("Advanced_Trial_5", ("region_progress_AdvancedLevelMode", 4), ("player_xp", 0));
        GameRun.Shoot(GameRun.Animals("Deer")[0], "Head");
        GameRun.Shoot(GameRun.Animals("Deer")[0], "Head");
        GameRun.Run("wait 8");
        Assert.True(PlayerDataManager.GetShowFiveStarState(0));
        // After OK on the rating dialog, GetShowFiveStarState(1) reads false.
        GameRun.Run("click UI Root(Clone)/UIFiveStarDialog(Clone)/OK");
        Assert.False(PlayerDataManager.GetShowFiveStarState(1));
    }

    [Fact]
    public void TimeRunningOutFailsTheLevelWhichCanBeRetriedOrLeft()
    {
        LevelManager level = GameRun.Level("Advanced_Bounty_1");
        // 121 s runs the clock out, so the level is lost.
        GameRun.Run("wait 121");
        Assert.Equal(LevelManager.LevelState.Lost, level.CurrentLeveState);
        Assert.Equal(LocalizationText.GetLocalizeTextByKey("MissionFail"), GameRun.Find<GameEndControl>().UIResoultTitleLabel.text);
        // A loss pays no coins, but the XP is still 250.
        Assert.Equal(PlayerDataManager.StartCoinsOne, PlayerDataManager.GetCurrentCoinsOne());
        Assert.Equal(250, PlayerPrefs.GetInt("player_xp"));

        GameRun.Run("wait 2", "click UI Root(Clone)/End/Retry", "wait 6");
        Assert.NotNull(GameRun.Find<GameInPreviewControl>());
        // After the retry the energy is two below the maximum, and the preview screen is open.
        Assert.Equal(PlayerDataManager.MaxEnergy - 2, PlayerDataManager.GetPlayerEnergy());
        // The retried level is run out again and left with Exit, which returns to the mission
        // screen.
        GameRun.Run("click UI Root(Clone)/Preview/Start", "wait 124", "click UI Root(Clone)/End/Exit", "wait 6");
        Assert.Equal(MenuUIManager.UIState.ShowMissionState, GameRun.Find<MenuUIManager>().CurrentState);
    }
}
