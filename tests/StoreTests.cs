/*
 * Walks the store, the prep screen and the upgrade screen with GameRun commands on a save that
 * Boot sets up with fixed coins and gems. Do is shorthand for a run of commands. PartLevel reads a
 * part's upgrade level from the weapon's stored state. The tests cover buying with coins or with
 * gems, refusal when short, stats after equipping, timed and sped-up upgrades, and a trial weapon
 * taken back after a hunt.
 */
using UnityEngine;
using Xunit;

// The store, the prep screen and the upgrade screen on saves past the tutorial (trial picks fixed:
// IsFristRadom 1 offers Rifile_2_A).
public class StoreTests
{
    const string Shop = "UI Root/ShopWeapon/";

    static int Coins => PlayerDataManager.GetCurrentCoinsOne();
    static int Gems => PlayerDataManager.GetCurrentCoinsTwo();

    static void Boot(int coins, int gems) => GameRun.Menu(("IsFristRadom", 1), ("coins_one", coins), ("coins_two", gems));

    static void Do(params string[] commands) => GameRun.Run(commands);

    /// <summary>
    /// The upgrade level is read from the weapon's stored state value and the part index.
    /// </summary>
    static int PartLevel(string weapon, int part) => PlayerDataManager.GetUpgrade(PlayerDataManager.GetWeaponState(weapon), part);

    [Fact]
    public void AWeaponIsBoughtWithCoinsOrGemsAndAShortBuyCostsNothing()
    {
        using CdnServer cdn = GameRun.Cdn();
        Boot(1500, 30);
        // The first rifle costs 1000 coins, so 1500 - 1000 = 500 remain and it is owned.
        Do("click UI Root/MainMenu/Shop", "click UI Root/Shop/Rifles", "click " + Shop + "BuyOrUse");
        Assert.Equal(500, Coins);
        Assert.Equal(1L, PlayerDataManager.GetWeaponState("Rifile_2_A"));

        // AR_2_A: 3000 coins or 30 gems less 20 %, once its bundle is here.
        Do("key Escape", "click UI Root/Shop/AssaultRifles", "call UICenterOnChild.CenterOn \"" + Shop + "List/Grid/WeaponItem1\"");
        // The purchase must wait until the bundle's download indicator hides.
        Assert.True(GameRun.Until(() => !GameRun.Find<UIShopWeaponShowMenu>().DownLoadObejct.activeSelf));
        // 3000 coins are more than the 500 held, so nothing is bought or spent.
        Do("click " + Shop + "Prices/Coins", "click " + Shop + "BuyOrUse");
        Assert.Equal(500, Coins);
        Assert.Equal(0L, PlayerDataManager.GetWeaponState("AR_2_A"));
        Do("click " + Shop + "Prices/Gems", "click " + Shop + "BuyOrUse");
        // 30 gems less 20 % is 24, leaving 30 - 24 = 6.
        Assert.Equal((30 - 24, 500), (Gems, Coins));
        Assert.Equal(1L, PlayerDataManager.GetWeaponState("AR_2_A"));
    }

    [Fact]
    public void AnEquippedWeaponsStatsShowOnThePrepScreen()
    {
        Boot(1500, 20);
        // GoNext opens the prep screen, which shows the equipped weapon's damage of 60.
        Do("click UI Root/MainMenu/Play", "call UIShowMissionMenu.GoNext");
        Assert.Equal("60", GameRun.Text("UI Root/Weapon/Gear/Damage"));
        // The first BuyOrUse buys the rifle and the second equips it.
        Do("click UI Root/Weapon/Store", "click UI Root/Shop/Rifles", "click " + Shop + "BuyOrUse", "click " + Shop + "BuyOrUse");
        Assert.Equal("Rifile_2_A", PlayerDataManager.GetCurrentUseWeapon());
        Do("key Escape", "key Escape");
        Assert.Equal("100", GameRun.Text("UI Root/Weapon/Gear/Damage"));
    }

    [Fact]
    public void AnUpgradeArrivesAfterItsTimeOrAtOnceForGems()
    {
        Boot(1500, 20);
        // The first upgrade costs 300 coins (1500 - 1200), and the part stays at level 0 until
        // delivery.
        Do("click UI Root/MainMenu/Play", "call UIShowMissionMenu.GoNext", "click UI Root/Weapon/Upgrade", "click UI Root/Upgrade/Buy");
        Assert.Equal((1200, 0), (Coins, PartLevel("Rifile_1_A", 0)));
        // Buy again while the upgrade is pending opens the tips dialog; SpeedUp spends one gem and
        // delivers at once.
        Do("click UI Root/Upgrade/Buy", "click UI Root/TopMenu/ImportTips/SpeedUp");
        Assert.Equal((19, 1), (Gems, PartLevel("Rifile_1_A", 0)));
        Assert.Equal("70/80", GameRun.Text("UI Root/Upgrade/Stats/Damage"));

        // The next upgrade costs 600 coins, taking 1200 down to 600; the part stays at 1 while
        // waiting.
        Do("click UI Root/Upgrade/Buy", "wait 1");
        Assert.Equal((600, 1), (Coins, PartLevel("Rifile_1_A", 0)));
        PlayerDataManager.ServerTimeDeviation = 121000; // the clock has passed the 120 s delivery
        // The finally block puts the clock back so later tests see the real time.
        try { Do("wait 1"); } finally { PlayerDataManager.ServerTimeDeviation = 0; }
        Assert.Equal(2, PartLevel("Rifile_1_A", 0));
        Assert.Equal("80/80", GameRun.Text("UI Root/Upgrade/Stats/Damage"));
        Do("click UI Root/ImportTimeOkDialog(Clone)/OK", "key Escape");
        Assert.Equal("80", GameRun.Text("UI Root/Weapon/Gear/Damage"));
    }

    [Fact]
    public void ATrialWeaponIsTakenBackWhenTheHuntEnds()
    {
        Boot(1500, 20);
        // Trying the rifle and then using it equips it as a trial; no coins are spent.
        Do("click UI Root/MainMenu/Shop", "click UI Root/Shop/Rifles", "click " + Shop + "Try", "click " + Shop + "BuyOrUse", "wait 1");
        Assert.Equal(("Rifile_2_A", 1L, 1500), (PlayerDataManager.GetCurrentUseWeapon(), PlayerDataManager.GetWeaponState("Rifile_2_A"), Coins));

        // The hunt runs out of time.
        Do("key Escape", "key Escape", "click UI Root/MainMenu/Play", "call UIShowMissionMenu.GoNext", "click UI Root/Weapon/MissionInfo/GoHunting",
            "click UI Root/TopMenu/MissionTips/Accept", "wait 10", "click UI Root(Clone)/Preview/Start", "wait 160");
        // After 160 s the hunt is over, the first rifle is equipped again, and the trial rifle's
        // state is 0 with the CurrentTry key removed.
        Assert.Equal(("Rifile_1_A", 0L), (PlayerDataManager.GetCurrentUseWeapon(), PlayerDataManager.GetWeaponState("Rifile_2_A")));
        Assert.False(PlayerPrefs.HasKey("CurrentTry"));
    }
}
