/*
 * Drives the zombie-sniper game through text commands (click, wait, drag, call, show) fed to
 * GameRun, then checks the results in the GameZomSetting singleton, in PlayerPrefs and in objects
 * found in the running scene. Every test first goes through Equip, which starts the Equip scene
 * fresh, so tests do not share game state through the scene. A test's later commands act on
 * whatever scene the earlier ones left loaded, so the order of steps inside a test matters.
 */
using UnityEngine;
using Xunit;

// The zombie-sniper group from its start scene, Equip: a new player has 2000 cash and 30 gold, the
// M24 in hand and the first item slot open (Resources/Zombie/Configuration.txt).
public class ZombieTests
{
    /// <summary>
    /// GetInstance is called on every access instead of being cached, so reads made after a restart
    /// see whatever instance is current then.
    /// </summary>
    static GameZomSetting Setting => GameZomSetting.GetInstance();

    /// <summary>
    /// Output of the one-second wait and of the commands is joined, so a trailing "show" ends up in
    /// the returned string.
    /// </summary>
    static string Equip(params string[] commands)
    {
        GameRun.Start("Equip");
        return GameRun.Run("wait 1") + GameRun.Run(commands);
    }

    [Fact]
    public void BuysAndEquipsAWeaponAndAnItemAndASecondRunKeepsThem()
    {
        // SVD/Right is clicked again after the purchase is confirmed, which equips the bought
        // rifle.
        Equip("click Camera/Equip/SVD/Right", "click Camera/BuyConfirm_C/Ok", "click Camera/Equip/SVD/Right",
            "click Camera/Equip/item1Slot", "click Camera/Equip/freeze/Buy", "click Camera/ItemBuyConfirm_C/Ok", "click Camera/Equip/freeze/Equip",
            "click Camera/Equip/grenadeSlot", "click Camera/Equip/burnGrenade/Buy", "click Camera/ItemBuyConfirm_C/Ok", "click Camera/Equip/burnGrenade/Equip");
        Assert.NotNull(GameRun.At("Camera/Equip/grenadeSlot/Num")); // the burn grenade's counter shows
        // Starts the scene a second time, so the asserts below check what survived a restart.
        GameRun.Start("Equip", EngineLoop.DataFolder);
        // Starting from 2000 cash and 30 gold, the SVD, the freeze pack and the burn grenade
        // together took 1500 cash and 20 gold.
        Assert.Equal((500, 10), (Setting.resource.cash, Setting.resource.gold));
        Assert.Equal(5, Setting.getPackItemNum("freeze"));
        Assert.Equal("SVD", Setting.mainWeapon.id);
        Assert.Equal(("freeze", "burnGrenade"), (Setting.playerConfiguration.itemSlots[0].itemId, Setting.playerConfiguration.grenade.itemId));
    }

    [Fact]
    public void ShortOfGoldTheLuckOfMoneyOfferLeadsToTheBank()
    {
        // With 30 gold the M82 purchase cannot go through, and a LuckOfMoney offer appears
        // instead.
        string shown = Equip("click Camera/Equip/M82/Right", "click Camera/BuyConfirm_C/Ok", "show");
        Assert.Contains("LuckOfMoney(Clone)/label: 70 gold", shown);
        // weapons[2] still at level 0 shows the M82 was not bought.
        Assert.Equal(0, Setting.weapons[2].level);
        GameRun.Run("click Camera/LuckOfMoney(Clone)/Ok", "wait 1");
        Assert.Equal(ShopManagerLogic.Force.BAMK, GameRun.Find<ShopManagerLogic>().currentForce);
    }

    [Fact]
    public void UnlockingASlotPaysAndFocusesIt()
    {
        // Cash goes from 2000 to 1500, so the unlock charged 500.
        Equip("click Camera/Equip/item2Slot", "click Camera/UnlockConfirm(Clone)/Ok");
        Assert.Equal(1500, Setting.resource.cash);
        Assert.Equal(1, Setting.playerConfiguration.itemSlots[1].unlockState);
        Assert.Equal("item2Slot", GameRun.Find<EquipManagerLogic>().lastForceSlotName);
    }

    [Fact]
    public void ComparesTheWeaponInHandWithAnother()
    {
        string shown = Equip("click Camera/Equip/M82/Compare", "show");
        // Removing "\r" makes the check hold on either line ending, and the "\n" makes sure the
        // label is exactly "star", not "star_empty".
        Assert.Contains("Compare(Clone)/Left/stars_0: star\n", shown.Replace("\r", ""));
        Assert.DoesNotContain("Left/stars_5", shown);
        Assert.Contains("Compare(Clone)/Right/stars_7: star_empty", shown);
    }

    [Fact]
    public void ShopAndBackThenBuyGearThereAndTheBankAnswersUnpaid()
    {
        Equip("click Camera/TopBar/Bank", "wait 1", "click Camera/TopBar/Back", "wait 1");
        Assert.Equal("Equip", Application.loadedLevelName);
        GameRun.Run("click Camera/TopBar/Bank", "wait 1", "click Camera/Gear", "click Camera/Shop/vest2/Buy", "click Camera/CharacterBuyConfirm(Clone)/Ok",
            "click Camera/Bank", "click Camera/Shop/gold_60/Buy", "click Camera/BankBuyConfirm(Clone)/Ok");
        // Gold falls from 30 to 5, and the bank purchase adds nothing until a payment result
        // arrives.
        Assert.Equal(5, Setting.resource.gold);
        Assert.Equal("vest2", Setting.playerConfiguration.bulletProof.itemId);
        // Calls the payment result directly: 5 + 60 = 65 saved gold, and the player is marked
        // isRMBPlayer.
        Setting.OnPaySuccess("gold_60");
        Assert.Equal(65, PlayerPrefs.GetInt("zom_gold"));
        Assert.True(Setting.playerConfiguration.isRMBPlayer);
    }

    [Fact]
    public void AGloveNotOwnedOffersBuyOnceBoughtEquip()
    {
        Equip("click Camera/Equip/gloveSlot");
        // Before glove2 is owned, only its Buy button exists.
        Assert.Null(GameRun.At("Camera/Equip/glove2/Equip"));
        GameRun.Run("click Camera/Equip/glove2/Buy", "click Camera/CharacterBuyConfirm(Clone)/Ok", "click Camera/Equip/glove2/Equip");
        Assert.Null(GameRun.At("Camera/Equip/glove2/Buy"));
        Assert.Null(GameRun.At("Camera/Equip/glove1/Equip"));
        // The saved pack list records glove2 with a count of 1.
        Assert.Equal(("glove2:1", "glove2"), (PlayerPrefs.GetString("zom_packs"), Setting.playerConfiguration.glove.itemId));
    }

    [Fact]
    public void TopBarsLeadToTheWeaponSceneAndEquipAndBackReturns()
    {
        Equip("click Camera/TopBar/Weapon", "wait 1");
        Assert.Equal("weapon", Application.loadedLevelName);
        GameRun.Run("click Camera/TopMenu/Back", "wait 1");
        Assert.Equal("Equip", Application.loadedLevelName);
        GameRun.Run("click Camera/TopBar/Bank", "wait 1", "click Camera/TopBar/Equip", "wait 1");
        Assert.Equal("Equip", Application.loadedLevelName);
    }

    [Fact]
    public void StoryMissionLoadsItsStageAndPaysHeadshotGoldAtItsRate()
    {
        // Ten headshots show +15 and raise saved gold from 30 to 45, so this mission pays 1.5 gold
        // per headshot.
        string shown = Equip("call LevelController.loadMission 1", "wait 1.5", "call StoryController.addHeadShot 10", "show");
        Assert.Equal("Story1", GameRun.Find<SFSM_Sniper_Zombie>().name);
        Assert.Contains("headShotLabel: +15", shown);
        Assert.Equal(45, PlayerPrefs.GetInt("zom_gold"));
        Assert.Equal(new[] { "Walker", "Crawler" }, Setting.playerConfiguration.meetZombieTypes);
    }

    [Fact]
    public void AFailedMissionRecommendsAPackBackInEquipThenGearShortOfGold()
    {
        // The same failure sequence runs twice, once on each side of the freeze purchase.
        string[] fail = { "call LevelController.loadMission 1", "wait 1.5", "call StoryController.OnPlayerDie", "wait 1" };
        string shown = Equip(fail) + GameRun.Run("show");
        Assert.Equal("Equip", Application.loadedLevelName);
        Assert.Contains("FailRecommend(Clone)/Num: x5", shown);
        GameRun.Run("click Camera/FailRecommend(Clone)/Ok");
        Assert.Equal(5, Setting.getPackItemNum("freeze"));
        // Gold goes from 30 to 20, so the recommended freeze pack cost 10.
        Assert.Equal(20, PlayerPrefs.GetInt("zom_gold"));
        // freeze owned: the golden clip (40 gold) is next
        shown = GameRun.Run(fail) + GameRun.Run("click Camera/FailRecommend(Clone)/Ok", "show");
        // 20 is the golden clip's 40 gold less the 20 left.
        Assert.Contains("LuckOfMoney(Clone)/label: 20 gold", shown);
    }

    [Fact]
    public void TutorialStepShowsItsWordAndEnds()
    {
        string shown = Equip("call LevelController.loadMission 0", "wait 1", "show");
        // The expected text comes from the word table, so the test follows whatever "m1" maps to.
        Assert.Contains("Mask/MM/Word: " + Setting.wordManager.GetWord("m1"), shown);
        GameRun.Run("click Camera/Mask", "click Camera/Mask", "wait 1");
        Assert.True(Setting.isTutorialsOver);
        Assert.False(GameRun.Find<TutorialsUIController>().mm.activeSelf);
    }

    [Fact]
    public void TheSnipersTouchLookIgnoresTheHudAndANewTouchDoesNotJumpWithoutALookAtTarget()
    {
        Equip("call LevelController.loadMission 1", "wait 1.5");
        // The HUD camera and button sit on layer 8 at height 1000, far from the scene; the button
        // is 3 up and 10 ahead, so it falls in the upper half of that camera's view.
        GameObject look = new GameObject("Look"), hud = new GameObject("HudCamera") { layer = 8 }, button = new GameObject("HudButton") { layer = 8 };
        look.transform.parent = GameObject.Find("Player").transform;
        hud.transform.position = new Vector3(0f, 1000f, 0f);
        button.transform.position = new Vector3(0f, 1003f, 10f); // the upper half of the screen
        button.AddComponent<BoxCollider>().size = new Vector3(100f, 6f, 1f);
        SmoothMouseLook mouseLook = look.AddComponent<SmoothMouseLook>();
        mouseLook.ignoreCamera = hud.AddComponent<Camera>();
        System.IO.TextWriter console = System.Console.Out, log = new System.IO.StringWriter();
        // Console output is captured so that exceptions logged during the drag can be checked, and
        // the finally block restores the real console for later tests.
        System.Console.SetOut(log);
        try { GameRun.Run("wait 0.1", "drag 100 100 100 400"); } // lifted on the HUD
        finally { System.Console.SetOut(console); }
        Assert.DoesNotContain("Exception", log.ToString());
        float pitch = mouseLook.rotationY;
        // A touch that starts and ends at the same point must leave rotationY unchanged.
        GameRun.Run("drag 100 100 100 100");
        Assert.Equal(pitch, mouseLook.rotationY);
    }
}
