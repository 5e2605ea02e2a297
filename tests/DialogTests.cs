/*
 * Tests the menu dialogs and rewards by clicking UI paths through shell commands. Each test builds
 * a save with GameRun.Menu and any seeded PlayerPrefs, then reads coins, gems and items through
 * PlayerDataManager. Most tests then restart on the same data folder to show the change was stored
 * and not paid twice. Ago builds timestamps relative to real UTC time, so timers can be set to
 * expire soon, and GameRun.Until polls the UI in real time for them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu dialogs and rewards on saves past the tutorial (game_helper 3): each changes the save as
// it should and a second run sees the change. Offers, energy and daily things run on real time.
public class DialogTests
{
    /// <summary>
    /// Prefix of every daily-quest path, joined with a quest or button name.
    /// </summary>
    const string Quests = "UI Root/MainMenu/DailyQuestPanel/";

    static int Coins => PlayerDataManager.GetCurrentCoinsOne();
    static int Gems => PlayerDataManager.GetCurrentCoinsTwo();

    static void Do(params string[] commands) => GameRun.Run(commands);

    static GameObject At(string path) => GameRun.At(path);

    static string Text(string path) => GameRun.Text(path);

    /// <summary>
    /// Ago(100) gives the tick count of now minus 100 s as a string. GameRun stores a non-int value
    /// with SetString, so time keys are seeded in this form.
    /// </summary>
    static string Ago(double seconds) => DateTime.UtcNow.AddSeconds(-seconds).Ticks.ToString();

    /// <summary>
    /// This counts every child of the grid, and it needs the grid active, since At returns null
    /// otherwise.
    /// </summary>
    static int Offers => At("UI Root/Offers/Grid").transform.childCount;

    static bool MenuMusic => EngineLoop.SceneObjects().Select(o => o.GetComponent<AudioSource>()).Any(s => s != null && s.isPlaying && s.clip.name == AudioManager.BG_MUSIC_MENU);

    [Fact]
    public void OptionsAreSavedAndAppliedAndShowTheCredits()
    {
        string data = GameRun.Menu();
        Assert.True(MenuMusic);
        // The clicks toggle music, sound and the two notification switches. Music stopping and the
        // sound label reading the localized "BtnOFF" text show the toggles took effect at once.
        Do("click UI Root/TopMenu/Options", "click UI Root/TopMenu/OptionsDialog/Music", "click UI Root/TopMenu/OptionsDialog/Sound",
            "click UI Root/TopMenu/OptionsDialog/Notify", "click UI Root/TopMenu/OptionsDialog/Notify2");
        Assert.False(MenuMusic);
        Assert.Equal(LocalizationText.GetLocalizeTextByKey("BtnOFF"), Text("UI Root/TopMenu/OptionsDialog/Sound/Label"));
        Do("click UI Root/TopMenu/OptionsDialog/Credits", "click UI Root/UICreditsDialog(Clone)/Close", "click UI Root/TopMenu/OptionsDialog/Close");
        Assert.Null(At("UI Root/UICreditsDialog(Clone)") ?? At("UI Root/TopMenu/OptionsDialog"));
        GameRun.Restart(data);
        // After the restart, sound stays off and both notifications stay on, so all three toggles
        // were saved.
        Assert.False(MenuMusic || PlayerDataManager.ReadSound());
        Assert.True(PlayerDataManager.ReadNotification(0) && PlayerDataManager.ReadNotification(1));
        Do("click UI Root/TopMenu/Options", "click UI Root/TopMenu/OptionsDialog/Music");
        Assert.True(MenuMusic);
    }

    [Fact]
    public void EnergyIsRefilledForGemsAndShortOfGemsTheNoticeOffersANotification()
    {
        // One refill takes energy from 1 to 10 and gems from 20 to 5, so it costs 15 gems.
        string data = GameRun.Menu(("player_energy", 1), ("energy_time", Ago(100)), ("coins_two", 20));
        Do("click UI Root/TopMenu/Energy", "click UI Root/TopMenu/BuyEnergy/Buy");
        Assert.Equal((10, 5), (PlayerDataManager.GetPlayerEnergy(), Gems));
        Do("click UI Root/TopMenu/Energy");
        // With the bar full, the Buy button is not shown.
        Assert.Null(At("UI Root/TopMenu/BuyEnergy/Buy"));
        Do("click UI Root/TopMenu/BuyEnergy/Cancel");
        // Energy is lowered directly in PlayerPrefs, outside the manager, to reopen the buy path.
        PlayerPrefs.SetInt("player_energy", 1);
        // The buy panel, hidden while the bar was full, shows again; 10 gems short.
        Do("click UI Root/TopMenu/Energy", "click UI Root/TopMenu/BuyEnergy/Buy");
        Assert.Equal((1, 5), (PlayerDataManager.GetPlayerEnergy(), Gems));
        // Cancelling while short of gems brings up a dialog, and accepting it turns notification 0
        // on.
        Do("click UI Root/TopMenu/BuyEnergy/Cancel", "click UI Root/UIDialog(Clone)/Yes");
        Assert.True(PlayerDataManager.ReadNotification(0));
        Assert.Equal((true, false), (At("UI Root/TopMenu/Options") != null, At("UI Root/TopMenu/Back") != null)); // the bar is refreshed
        GameRun.Restart(data);
        Do("click UI Root/TopMenu/Energy", "click UI Root/TopMenu/BuyEnergy/Cancel");
        // Once the notification is on, cancelling after the restart raises no dialog, and energy
        // and gems are unchanged.
        Assert.Null(At("UI Root/UIDialog(Clone)"));
        Assert.Equal((1, 5), (PlayerDataManager.GetPlayerEnergy(), Gems));
    }

    [Fact]
    public void EnergyComesBackWithTimeAndAMissionShortOfItOffersMore()
    {
        GameRun.Menu(("player_energy", 4), ("energy_time", Ago(1300))); // 2 points back, one every 600 s
        // Going by the seeded values, 4 points plus the 2 regained make 6, which the bar shows as
        // 3 active icons.
        Assert.Equal(3, GameRun.Find<UITopMenu>().EnergyIcons.Count(icon => icon.activeSelf));
        PlayerPrefs.SetInt("player_energy", 0);
        Do("click UI Root/MainMenu/Play", "wait 1", "click UI Root/Mission/MissionInfo/GoHunting");
        // Starting a mission with no energy opens the buy-energy panel and leaves the mission menu
        // in place.
        Assert.NotNull(At("UI Root/TopMenu/BuyEnergy/Buy"));
        Assert.NotNull(GameRun.Find<UIShowMissionMenu>());
    }

    [Fact]
    public void TheShopTradesGemsForCoinsAndMoneyGrantsNothingUntilTheStorePays()
    {
        string data = GameRun.Menu(("coins_two", 60));
        int coins = Coins;
        Do("click UI Root/TopMenu/Coins", "click UI Root/TopMenu/BuyCoins/CoinsPage/ButtonOne1", "click UI Root/TopMenu/BuyCoins/CoinsPage/ButtonOne1",
            "click UI Root/TopMenu/BuyCoins/GemsPage/ButtonOne1", "click UI Root/TopMenu/BuyCoins/Close");
        // Two coin purchases and one gem purchase leave 6000 more coins and take 60 gems down to
        // 10.
        Assert.Equal((coins + 6000, 10), (Coins, Gems));
        GameRun.Find<UITopMenu>().BuyCoinDialog.OpenDialog(1, 40);
        Do("click UI Root/TopMenu/BuyCoinDialog/Buy");
        // The dialog's Buy alone shows a count of 50 but leaves gems at 10. Only the store
        // callback below pays, and after the restart gems are 130 higher, at 140.
        Assert.Equal(("50", 10), (Text("UI Root/TopMenu/BuyCoinDialog/Count"), Gems));
        GameManger.Instance.onPurcaseSuccess("diamond_2");
        GameRun.Restart(data);
        Assert.Equal((coins + 6000, 140), (Coins, Gems));
    }

    [Fact]
    public void OffersListPackagesAndAPackageIsBoughtWithGemsNotWithMoney()
    {
        string data = GameRun.Menu(("coins_two", 20));
        Do("click UI Root/MainMenu/Offers", "wait 1");
        Assert.Equal(5, Offers);
        // The third offer's timer reads under an hour, as fifty-something minutes.
        Assert.Matches(@"^00:5\d:\d\d$", Text("UI Root/Offers/Grid/Item3/Time"));
        Do("click UI Root/Offers/Grid/Item2/Button", "click UI Root/PackageInfo/Buy");
        // With 20 gems the package cannot be bought: gems and drinks are unchanged.
        Assert.Equal((20, 0), (Gems, PlayerDataManager.GetDrink()));
        PlayerPrefs.SetInt("coins_two", 50);
        Do("click UI Root/PackageInfo/Buy", "click UI Root/UIBuyPackageOk(Clone)/View");
        // At 50 gems the same package costs 30 gems, leaving 20, and grants 3 drinks, 3 batteries
        // and 2 summoners.
        Assert.Equal((20, 3, 3, 2), (Gems, PlayerDataManager.GetDrink(), PlayerDataManager.GetBattery(), PlayerDataManager.GetSummoner()));
        Do("click UI Root/TopMenu/Back", "click UI Root/Offers/Grid/Item0/Button", "click UI Root/PackageInfo/Buy");
        // The money package grants nothing, and the weapon state stays 0, until the store callback
        // reports the purchase.
        Assert.Equal(0L, PlayerDataManager.GetWeaponState("Rifile_2_S1"));
        GameManger.Instance.onPurcaseSuccess("newbie_pack_499");
        Assert.NotNull(At("UI Root/UIBuyPackageOk(Clone)"));
        GameRun.Restart(data);
        Do("click UI Root/MainMenu/Offers");
        // After the restart, one offer fewer is listed and the battery count has risen by 3 more.
        Assert.Equal((4, 3), (Offers, PlayerDataManager.GetBattery() - 3));
    }

    [Fact]
    public void TheFreeGiftIsClaimedWhenItsTimerEnds()
    {
        string data = GameRun.Menu();
        int coins = Coins, gems = Gems;
        PlayerPrefs.SetString("first_start_time", Ago(3598)); // the free gift's hour ends in 2 s
        Do("click UI Root/MainMenu/Offers");
        // The gift's timer runs in real time, so the label is polled until it reads the localized
        // "BtnClaim" text.
        Assert.True(GameRun.Until(() => Text("UI Root/Offers/Grid/Item3/Button/Label") == LocalizationText.GetLocalizeTextByKey("BtnClaim")));
        Do("click UI Root/Offers/Grid/Item3/Button");
        // The claim pays 2000 coins and 10 gems and removes the button. After the restart only 4
        // offers remain.
        Assert.Equal((coins + 2000, gems + 10), (Coins, Gems));
        Assert.Null(At("UI Root/Offers/Grid/Item3/Button"));
        GameRun.Restart(data);
        Do("click UI Root/MainMenu/Offers");
        Assert.Equal(4, Offers);
    }

    [Fact]
    public void TheSevenDayBonusIsClaimedOnceADayAndThenTheOfferIsShown()
    {
        // Menu marks the bonus as already checked, but each Start clears that flag, so this
        // restart shows the seven-day dialog for a bonus last taken a day ago.
        string data = GameRun.Menu(("bouns_time", DateTime.Now.AddDays(-1).Ticks.ToString()), ("bouns_count", 0));
        GameRun.Restart(data);
        Do("click UI Root/UISevenDayBouns(Clone)/OK", "click UI Root/UISevenDayBouns(Clone)/OK");
        // The claim raises the bonus count to 1 and the batteries to 2.
        Assert.Equal((1, 2), (PlayerDataManager.GetBounsCount(), PlayerDataManager.GetBattery()));
        Assert.Null(At("UI Root/UISevenDayBouns(Clone)"));
        // A second restart on the same day shows no bonus dialog. Instead, an offer tip leads to
        // the newbie pack.
        GameRun.Restart(data);
        Assert.Null(At("UI Root/UISevenDayBouns(Clone)"));
        Do("click UI Root/UISpecilaOfferTipsDialog(Clone)/Buy");
        Assert.Equal(LocalizationText.GetLocalizeTextByKey("NewbiePack"), Text("UI Root/PackageInfo/Name"));
        Do("click UI Root/TopMenu/Back", "click UI Root/MainMenu/Bonus", "click UI Root/UISevenDayBouns(Clone)/OK");
        // Opening the bonus from the menu the same day sets the reward to -1 and grants nothing.
        Assert.Equal((-1, 2), (PlayerDataManager.GetSevenDayReward(), PlayerDataManager.GetBattery()));
    }

    [Fact]
    public void DailyQuestsOpenFromTheMenuAndAFinishedQuestPaysOnce()
    {
        // PreLoginDay is set to today's UTC day count. Quest 0 is finished and pays 5 gems. Quest
        // 1, of type 5, has the progress 2 stored under DayMissionProgress5 against a target of 4.
        string data = GameRun.Menu(("PreLoginDay", DateTime.UtcNow.Subtract(DateTime.MinValue).Days), ("DayMissionProgress5", 2),
            ("DayMissionType0", 7), ("DayMissionNum0", 1), ("DayMissionRewardType0", 1), ("DayMissionRewardNum0", 5), ("DayMissionState0", 1),
            ("DayMissionType1", 5), ("DayMissionNum1", 4), ("DayMissionRewardType1", 0), ("DayMissionRewardNum1", 400), ("DayMissionState1", 0),
            ("DayMissionType2", 9), ("DayMissionNum2", 1), ("DayMissionRewardType2", 3), ("DayMissionRewardNum2", 1), ("DayMissionState2", 0));
        int gems = Gems;
        Assert.NotNull(At("UI Root/MainMenu/DailyQuestTips"));
        Do("click UI Root/MainMenu/DailyQuest");
        Assert.EndsWith("(2/4)", Text(Quests + "Quest_1/Text"));
        Assert.NotNull(At(Quests + "Quest_1/Unfinished"));
        Do("click " + Quests + "Quest_0/Claim", "click " + Quests + "Close");
        Assert.Equal(gems + 5, Gems);
        Assert.Null(At("UI Root/MainMenu/DailyQuestTips") ?? At(Quests + "Quest_0"));
        // Two more body-shot steps take quest 1 from 2 to 4 of 4, so it is claimable after the
        // restart.
        DailyQuestManager.AddProgress(DailyQuestManager.DailyQuestType.DailyQuest_BodyShot);
        DailyQuestManager.AddProgress(DailyQuestManager.DailyQuestType.DailyQuest_BodyShot);
        GameRun.Restart(data);
        Do("click UI Root/MainMenu/DailyQuest");
        // Quest 0 may show as Claimed or not at all, but never again with a Claim button.
        Assert.NotNull(At(Quests + "Quest_0/Claimed") ?? At(Quests + "Quest_0/Claim"));
        Assert.Null(At(Quests + "Quest_0/Claim"));
        Assert.NotNull(At(Quests + "Quest_1/Claim"));
    }

    [Fact]
    public void AchievementsCountProgressTheBadgeShowsWhatCanBeClaimedAndATierPaysOnce()
    {
        // Region progress 6 is seeded, and the registration calls below add achievements that were
        // not yet claimable, so no badge shows at first.
        string data = GameRun.Menu(("region_progress_AdvancedLevelMode", 6));
        Assert.Null(At("UI Root/MainMenu/Achievement/Badge"));
        AchievementManager achievements = AchievementManager.Instance;
        achievements.AddAchievementBuyWeapon(DataManager.GetWeaponTableData("Rifile_2_S1"));
        achievements.AddAchievementSummoner();
        achievements.AddChievementRegionFinish(DataManager.GetLevelData("Advanced_Trial_4"));
        achievements.showAchievement();
        // Showing the achievements raises a toast whose title is the weapon-collecting one.
        Assert.Equal("Gun Collector", Text("UI Root/ToastAchievementDialog(Clone)/Title"));
        int coins = Coins, gems = Gems;
        // Claimable first: achie18 (5 gems), then achie21 (3000 coins, its only tier).
        Do("wait 3", "click UI Root/MainMenu/Achievement", "click UI Root/Achievement/Grid/Item0/Claim", "wait 1",
            "click UI Root/Achievement/Grid/Item0/Claim", "wait 1");
        Assert.Null(At("UI Root/ToastAchievementDialog(Clone)"));
        // The two claims pay 3000 coins and 5 gems together. By the 3 s wait and the claims, the
        // toast has closed.
        Assert.Equal((coins + 3000, gems + 5), (Coins, Gems));
        Do("click UI Root/TopMenu/Back");
        // The badge counts the achievements still claimable, 2, and the restart keeps that count.
        Assert.Equal("2", Text("UI Root/MainMenu/Achievement/Badge/Label"));
        GameRun.Restart(data);
        Assert.Equal(("2", 0), (Text("UI Root/MainMenu/Achievement/Badge/Label"), PlayerPrefs.GetInt("achievement_get_achie21")));
    }

    [Fact]
    public void FreeCoinsPayOnceADayAndBackAsksBeforeTheGameQuits()
    {
        string data = GameRun.Menu();
        int coins = Coins, gems = Gems;
        Do("click UI Root/MainMenu/FreeGift", "click UI Root/MainMenu/Rate", "click UI Root/MainMenu/MoreGames", "click UI Root/MainMenu/FreeGift");
        // Across both FreeGift clicks, with Rate and More Games between them, the total paid is
        // 7500 coins and 50 gems.
        Assert.Equal((coins + 7500, gems + 50), (Coins, Gems));
        Assert.StartsWith("23:59:", Text("UI Root/MainMenu/FreeGift/Label"));
        // Escape opens the close dialog and No dismisses it. A second Escape opens it again.
        Do("key Escape", "wait 0.1", "click UI Root/UICloseDialog/No", "key Escape", "wait 0.1");
        // Confirming the quit makes the shell command return false.
        Assert.False(Shell.Execute("click UI Root/UICloseDialog/Yes", new StringWriter()));
        GameRun.Restart(data);
        Do("click UI Root/MainMenu/FreeGift");
        // After the restart, the gift pays nothing more and its countdown still starts at 23:59.
        Assert.Equal((coins + 7500, gems + 50), (Coins, Gems));
        Assert.StartsWith("23:59:", Text("UI Root/MainMenu/FreeGift/Label"));
    }
}
