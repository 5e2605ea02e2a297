/*
 * Drives whole levels through GameRun's scripted commands (clicks on UI paths, waits, key presses)
 * and checks the singletons the game exposes: the in-level UI state machine, the current player,
 * the camera and the level manager. Each test first loads a level with GameRun.Level, sometimes
 * with saved preferences given as name–value pairs, then acts and asserts. Shoot and Charge put an
 * animal into a known place or state. TapRings steps the engine loop one frame at a time so attack
 * rings can be tapped at the right moment. Player-data counters are set directly to put the save
 * into the case under test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The extras inside a level: thermal view, an animal's charge, pause, buying, the summoner, rockets.
public class InLevelTests
{
    /// <summary>
    /// These expression-bodied properties read the singletons on every access, so after a level
    /// reload they return the new instances rather than stale ones.
    /// </summary>
    private static GameInUIManager UI => GameInUIManager.Instance;
    private static Player Player => GameManger.Instance.CurrentPlayer;
    private static Transform Camera => PlayerCamera.Instance.transform;

    // Puts the animal 12 m in front (nothing in between) and shoots that part.
    private static Animal.ShotInfo Shoot(Animal animal, string part)
    {
        // Fixing the position before the shot makes range and line of sight the same every run,
        // wherever the level spawned the animal.
        animal.transform.position = new Vector3(0f, 0f, 12f);
        return GameRun.Shoot(animal, part);
    }

    /// <summary>
    /// All in-level UI hangs under the cloned UI root, so callers pass only the path below it.
    /// </summary>
    private static GameObject Panel(string path) => GameObject.Find("UI Root(Clone)/" + path);

    [Fact]
    public void ThermalViewLetsTheHeartScoreAndDrainsTheBatteryWhichCoolantRefills()
    {
        GameRun.Level("Advanced_Bounty_3"); // waves: fled deer do not end it
        Animal deer = GameRun.Animals("Deer")[0];
        // The scope is opened without thermal view first; in that view a hit on the heart is
        // reported as a body hit and the deer survives.
        GameRun.Run("click UI Root(Clone)/Play/Scope");
        Assert.Equal("Body", Shoot(deer, "Heart").bodyData.BodyName); // the heart scores as the body
        Assert.True(deer.IsAlive);

        // The sight is held from here so its battery can be read after the view mode changes.
        Sight sight = Player.Weapon.WeaponSight;
        GameRun.Run("click UI Root(Clone)/Play/Infrared", "wait 2"); // the goggles take 1.5 s
        Assert.Equal(InfraredManager.ViewMode.Infrared, ViewManager.Instance.Mode);
        // Thermal view swaps materials across the scene, on animals and on decorations, and turns
        // off the camera's skybox.
        Assert.Equal("Custom/ThermalBody", deer.BodyRender.material.shader.name);
        Assert.Equal("Custom/ThermalDiffuse", GameObject.Find("Level/Decorations/Trees").GetComponent<Renderer>().material.shader.name);
        Assert.False(Camera.GetComponent<Skybox>().enabled);
        // With thermal view on, the same heart shot resolves to the heart, whose kill value is 300
        // x 3 + 300 = 1200, so this time the deer dies.
        Animal.ShotInfo shot = Shoot(deer, "Heart");
        Assert.Equal("Heart", shot.bodyData.BodyName);
        Assert.Equal(300f * 3 + 300f, shot.needKillValue);
        Assert.False(deer.IsAlive);
        // Full is 1 and the battery lasts 20 s, so about 0.9 s of use leaves 1 - 0.9 / 20 = 0.955,
        // inside the range checked.
        Assert.InRange(sight.Battery, 0.94f, 0.97f); // 20 s of battery, about 0.9 s used
        // The panel's slider shows the battery level, compared to two decimal places.
        Assert.Equal(sight.Battery, Panel("Sight/Infrared").GetComponent<UISlider>().value, 2);

        // Twenty more seconds use up the remaining 19.1 s. At zero the view falls back to default
        // and the icon changes to its empty sprite.
        GameRun.Run("wait 20");
        Assert.Equal(0f, sight.Battery);
        Assert.Equal(InfraredManager.ViewMode.Default, ViewManager.Instance.Mode);
        Assert.Equal("UI_Game_infrared_noelectricity", Panel("Sight/Infrared").GetComponent<UISprite>().spriteName);
        GameRun.Run("click UI Root(Clone)/Play/Infrared"); // no coolant left: it is offered for coins
        Assert.Equal(GameInUIManager.State.GameBuyState, UI.CurrentState);
        Assert.Equal("icon_coolant", Panel("TopMenu/GameInBuy/Icon").GetComponent<UISprite>().spriteName);
        // Declining the offer goes back to play and spends nothing.
        GameRun.Run("click UI Root(Clone)/TopMenu/GameInBuy/No");
        Assert.Equal(GameInUIManager.State.GamePlayState, UI.CurrentState);

        // With one coolant held, the Battery button uses it instead of opening the buy dialog.
        // Thermal view can then be switched on again and the icon shows charge.
        PlayerDataManager.AddBattery(1);
        GameRun.Run("click UI Root(Clone)/Play/Battery", "click UI Root(Clone)/Play/Infrared", "wait 2");
        Assert.Equal(0, PlayerDataManager.GetBattery());
        Assert.Equal(InfraredManager.ViewMode.Infrared, ViewManager.Instance.Mode);
        Assert.Equal("UI_Game_infrared_electricity_1", Panel("Sight/Infrared").GetComponent<UISprite>().spriteName);
    }

    // A shot into the ground alerts the bear, which charges (a stun grenade thrown now only holds
    // it up) and attacks.
    private static Animal Charge(bool drink = false)
    {
        // Charge always works on the first brown bear that GameRun.Animals returns.
        Animal bear = GameRun.Animals("BrownBear")[0];
        // A null target is the ground shot named above; the wait then polls until the bear's state
        // is AttackRun.
        GameRun.Shoot(null);
        Assert.True(GameRun.Wait(() => bear.CurrentState is AttackRun));
        // The grenade is granted first so the Drink button throws it instead of opening the buy
        // dialog, which is what happens when none is held.
        if (drink)
        {
            PlayerDataManager.AddDrink(1);
            GameRun.Run("click UI Root(Clone)/Play/Drink");
            Assert.True(Player.IsUseProp(Player.PropType.Drink));
            Assert.Equal(0, PlayerDataManager.GetDrink());
        }
        // Either way the charge ends in the bear's Attack state, with the UI in its attack screen
        // and bound to this bear.
        Assert.True(GameRun.Wait(() => UI.CurrentState == GameInUIManager.State.GameAttackState));
        Assert.IsType<Attack>(bear.CurrentState);
        Assert.Same(bear, UI.AttackAnimal);
        return bear;
    }

    /// <summary>
    /// Re-read on every access, so it always reflects the rings of the current attack panel.
    /// </summary>
    private static UIAttackButton[] Rings => UI.AttackPanel.GetComponent<GameInAttackControl>().uiAttackButtons;

    // Taps each ring once its inner circle passes the outer one; returns the rings tapped.
    private static int TapRings(Animal bear, params UIAttackButton[] tapped)
    {
        // The set holds rings already tapped. Seeding it with rings the caller clicked itself
        // skips them, and Add returning false keeps any ring from being clicked twice.
        var done = new System.Collections.Generic.HashSet<UIAttackButton>(tapped);
        // The loop runs at most 300 frames and stops early once the bear dies. The returned count
        // includes seeded rings, so it equals the number of rings handled.
        for (int i = 0; i < 300 && bear.IsAlive; i++)
        {
            EngineLoop.Step();
            // A ring is tapped once it is active and its inner transform's x scale has dropped
            // below 0.619.
            foreach (UIAttackButton ring in Rings.Where(r => r.gameObject.activeInHierarchy && r.ChangeTransform.localScale.x < 0.619f && done.Add(r)))
            {
                UICamera.SimulateClick(ring.gameObject);
            }
        }
        return done.Count;
    }

    [Fact]
    public void ACountedChargeIsKnifedAndAMissedRingLosesTheLevel()
    {
        LevelManager level = GameRun.Level("Advanced_Special_1");
        Animal bear = Charge();
        // NumButton is between 2 and 4, and exactly that many rings are active in the panel.
        int rings = GameManger.Instance.NumButton;
        Assert.InRange(rings, 2, 4);
        Assert.Equal(rings, Rings.Count(r => r.gameObject.activeSelf));
        // Tapping every ring in time kills the bear, plays the counter animation, hides the attack
        // panel and returns to play; 3 s later the level is won.
        Assert.Equal(rings, TapRings(bear));
        Assert.False(bear.IsAlive);
        Assert.True(Player.NearWeapon.GetComponent<Animation>()["SuccessfulCounter"].enabled);
        Assert.Equal(GameInUIManager.State.GamePlayState, UI.CurrentState);
        Assert.False(UI.AttackPanel.activeSelf);
        GameRun.Run("wait 3");
        Assert.Equal(LevelManager.LevelState.SUCCESS, level.CurrentLeveState);

        // A stun grenade doubles each ring's time: the first runs out after 2 x 1.5 s + 1 s.
        level = GameRun.Level("Advanced_Special_1");
        // This time the grenade is thrown mid-charge and no ring is tapped, so the first ring runs
        // out and the level is lost.
        bear = Charge(true);
        // Timing starts once the charge has reached the attack. The 3.9 to 4.2 s window brackets
        // the expected 2 x 1.5 + 1 = 4 s.
        float start = Time.time;
        Assert.True(GameRun.Wait(() => level.CurrentLeveState != LevelManager.LevelState.NONE));
        Assert.InRange(Time.time - start, 3.9f, 4.2f);
        Assert.Equal(LevelManager.LevelState.Lost, level.CurrentLeveState);
        Assert.True(Player.NearWeapon.GetComponent<Animation>()["FailureCounter"].enabled);
        // On the loss the camera plays the bear's attack animation and is parented to the bear's
        // head.
        Assert.True(Camera.GetComponent<Animation>()["attackCamera_BrownBear"].enabled);
        Assert.Same(bear.HeadTransform, Camera.parent);
        GameRun.Run("wait 3");
        Assert.Equal(LocalizationText.GetLocalizeTextByKey("MissionFail"), GameRun.Find<GameEndControl>().UIResoultTitleLabel.text);
        Assert.False(Player.NearWeapon.GetComponentInChildren<MeshRenderer>().enabled); // the knife is put away
    }

    [Fact]
    public void TheAttackTutorialHoldsTheChargeUntilItsRingIsTapped()
    {
        // A help_attack value of 0 turns the attack tutorial on; the test later checks that it is
        // saved as 1 once the ring is tapped.
        LevelManager level = GameRun.Level("Advanced_Special_1", ("help_attack", 0));
        Animal bear = Charge();
        // Ten seconds pass with no tap, well past the 4 s in which a grenade-slowed ring runs out,
        // yet the attack screen stays up.
        GameRun.Run("wait 10");
        Assert.Equal(GameInUIManager.State.GameAttackState, UI.CurrentState);
        GameObject hand = Panel("GameHelper/Hand");
        // The tutorial hand sits exactly on the first ring.
        Assert.Equal(Rings[0].transform.localPosition, hand.transform.localPosition);
        UICamera.SimulateClick(Rings[0].gameObject);
        // The first ring, clicked by hand above, is passed in as already tapped, so the count
        // still comes to NumButton.
        Assert.Equal(GameManger.Instance.NumButton, TapRings(bear, Rings[0]));
        Assert.False(bear.IsAlive);
        Assert.Equal(1, PlayerPrefs.GetInt("help_attack"));
        GameRun.Run("wait 3");
        Assert.Equal(LevelManager.LevelState.SUCCESS, level.CurrentLeveState);
        Assert.False(hand.activeInHierarchy);
    }

    [Fact]
    public void PauseShowsTheMissionAndContinuesRetriesOrExits()
    {
        GameRun.Level("Advanced_Bounty_1");
        // Escape pauses the level. The 5 s wait is there to show that the clock does not run while
        // paused.
        GameRun.Run("key Escape", "wait 5");
        Assert.Equal(GameInUIManager.State.GamePauseState, UI.CurrentState);
        // The pause panel repeats the mission objective from the play panel.
        Assert.Equal(UI.PlayPanel.GetComponent<GameInPlayControl>().ObjectLabel.text, Panel("Pause/Object").GetComponent<UILabel>().text);
        Assert.Equal("1:59", UI.PlayPanel.GetComponent<GameInPlayControl>().TimeLabel.text); // time stands still
        GameRun.Run("click UI Root(Clone)/Pause/Continue", "wait 1");
        Assert.Equal(GameInUIManager.State.GamePlayState, UI.CurrentState);
        // One second of play after Continue moves the clock from 1:59 to 1:58.
        Assert.Equal("1:58", UI.PlayPanel.GetComponent<GameInPlayControl>().TimeLabel.text);

        PlayerPrefs.SetInt("player_energy", 0); // too little for a retry: the energy dialog
        GameRun.Run("click UI Root(Clone)/Play/Pause", "click UI Root(Clone)/Pause/Retry", "wait 2");
        Assert.True(Panel("TopMenu/BuyEnergy").activeInHierarchy);
        // The pause state stays underneath the energy dialog.
        Assert.Equal(GameInUIManager.State.GamePauseState, UI.CurrentState);

        GameRun.Run("click UI Root(Clone)/TopMenu/BuyEnergy/Cancel");
        PlayerPrefs.SetInt("player_energy", 5);
        // With 5 energy the retry is allowed; it spends one, leaving 4, and opens the preview
        // screen.
        GameRun.Run("click UI Root(Clone)/Pause/Retry", "wait 8");
        Assert.Equal(4, PlayerDataManager.GetPlayerEnergy());
        Assert.NotNull(GameRun.Find<GameInPreviewControl>());
        // The level is started from the preview, paused again and exited to the menu's mission
        // screen.
        GameRun.Run("click UI Root(Clone)/Preview/Start", "wait 1", "key Escape", "click UI Root(Clone)/Pause/Exit", "wait 6");
        Assert.Equal(MenuUIManager.UIState.ShowMissionState, GameRun.Find<MenuUIManager>().CurrentState);
    }

    [Fact]
    public void AGrenadeAndCoolantAreBoughtForCoinsAndUsedOrRefusedWhenShort()
    {
        GameRun.Level("Advanced_Bounty_1");
        // No grenade is held, so Drink opens the buy dialog with BuyType 0 and stops time by
        // setting timeScale to 0.
        GameRun.Run("click UI Root(Clone)/Play/Drink");
        Assert.Equal(GameInUIManager.State.GameBuyState, UI.CurrentState);
        Assert.Equal(0, UI.BuyType);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("icon_boom", Panel("TopMenu/GameInBuy/Icon").GetComponent<UISprite>().spriteName);
        GameRun.Run("click UI Root(Clone)/TopMenu/GameInBuy/Buy"); // 2000 coins, 1500 held: a toast
        Assert.Equal(PlayerDataManager.StartCoinsOne, PlayerDataManager.GetCurrentCoinsOne());
        Assert.Equal(GameInUIManager.State.GameBuyState, UI.CurrentState);
        Assert.False(Player.IsUseProp(Player.PropType.Drink));

        // 1500 + 2000 = 3500 coins; the 2000-coin grenade leaves 1500.
        PlayerDataManager.AddCoinsOne(2000);
        GameRun.Run("click UI Root(Clone)/TopMenu/GameInBuy/Buy", "wait 0.5");
        Assert.Equal(1500, PlayerDataManager.GetCurrentCoinsOne());
        Assert.True(Player.IsUseProp(Player.PropType.Drink));
        // A bought grenade is thrown at once rather than stocked, so the held count stays 0 and
        // every deer is stunned.
        Assert.Equal(0, PlayerDataManager.GetDrink());
        Assert.Equal(GameInUIManager.State.GamePlayState, UI.CurrentState);
        Assert.False(UI.BuyPanel.activeSelf);
        Assert.All(GameRun.Animals("Deer"), a => Assert.IsType<Stun>(a.CurrentState));

        // With the battery empty and no coolant held, the Battery button offers coolant, which is
        // BuyType 1.
        Player.Weapon.WeaponSight.Battery = 0f;
        GameRun.Run("click UI Root(Clone)/Play/Battery");
        Assert.Equal(1, UI.BuyType);
        GameRun.Run("click UI Root(Clone)/TopMenu/GameInBuy/Buy", "wait 0.5");
        // 1500 - 1000 = 500 coins left, and the sight's battery is refilled to 1.
        Assert.Equal(500, PlayerDataManager.GetCurrentCoinsOne());
        Assert.Equal(1f, Player.Weapon.WeaponSight.Battery);
        Assert.Equal(0, PlayerDataManager.GetBattery());
        Assert.Equal(GameInUIManager.State.GamePlayState, UI.CurrentState);
    }

    [Fact]
    public void AFailedLevelWithKillsIsReplayedWithASummonerBoughtOrHeld()
    {
        LevelManager level = GameRun.Level("Advanced_Bounty_1"); // 2 deer
        // One kill is on record before the clock runs out after 121 s. With a kill on record the
        // level goes to the pre-over state and offers a summoner.
        Shoot(GameRun.Animals("Deer")[0], "Head");
        Assert.Equal(1, level.KillCount);
        GameRun.Run("wait 121");
        Assert.Equal(GameInUIManager.State.GamePreOverState, UI.CurrentState);
        Assert.True(Panel("TopMenu/UseSummoner/Buy").activeInHierarchy); // none held: 10 gems
        // Five gems are fewer than the 10 a summoner costs, so the purchase is refused, the gems
        // stay at 5 and the dialog stays open.
        PlayerPrefs.SetInt("coins_two", 5);
        GameRun.Run("click UI Root(Clone)/TopMenu/UseSummoner/Buy");
        Assert.Equal(5, PlayerDataManager.GetCurrentCoinsTwo());
        Assert.True(Panel("TopMenu/UseSummoner").activeInHierarchy);

        PlayerPrefs.SetInt("coins_two", 20);
        // With 20 gems the purchase goes through (20 - 10 = 10), and the level replays through the
        // preview screen.
        GameRun.Run("click UI Root(Clone)/TopMenu/UseSummoner/Buy", "wait 8", "click UI Root(Clone)/Preview/Start", "wait 1");
        Assert.Equal(10, PlayerDataManager.GetCurrentCoinsTwo());
        Assert.Equal(GameInUIManager.State.GamePlayState, UI.CurrentState);
        Assert.Equal(1, level.KillCount); // the kill is kept

        // A held summoner is used instead of bought, so the Use button consumes it.
        PlayerDataManager.AddSummoner(1);
        GameRun.Run("wait 121", "click UI Root(Clone)/TopMenu/UseSummoner/Use", "wait 8", "click UI Root(Clone)/Preview/Start", "wait 1");
        Assert.Equal(0, PlayerDataManager.GetSummoner());
        Assert.Equal(GameInUIManager.State.GamePlayState, UI.CurrentState);

        // Declining the summoner ends the level as a loss.
        GameRun.Run("wait 121", "click UI Root(Clone)/TopMenu/UseSummoner/Cancel");
        Assert.Equal(GameInUIManager.State.GameOverState, UI.CurrentState);
        Assert.Equal(LevelManager.LevelState.Lost, level.CurrentLeveState);
    }

    [Fact]
    public void ARocketKillsTheAnimalsInRangeAndAlertsTheRestAndItsFlashIsRecycledOnce()
    {
        // The current weapon preference is set to a rocket for this level.
        LevelManager level = GameRun.Level("Advanced_Bounty_1", ("current_use_weapon_", "Rocket_1_A"));
        Animal[] deer = GameRun.Animals("Deer");
        // The first two deer stand 4 m apart at 15 m out; the third is placed far off to the side.
        deer[0].transform.position = new Vector3(0f, 0f, 15f);
        deer[1].transform.position = new Vector3(4f, 0f, 15f);
        deer[2].transform.position = new Vector3(-30f, 0f, 25f);
        GameRun.Shoot(deer[0]);
        // A flash stopped and shown again is not hidden by the first one's recycle (0.7 s).
        EffectManager effects = EffectManager.Instance;
        effects.OnWeaponEffect(Player.Weapon, true, Vector3.zero);
        effects.OnWeaponEffect(Player.Weapon, false, Vector3.zero);
        // The last active child under the camera whose name starts with RocketFire is taken as the
        // flash to watch.
        GameObject flash = Camera.GetComponentsInChildren<Transform>().Select(t => t.gameObject).Last(g => g.name.StartsWith("RocketFire") && g.activeSelf);
        // After 0.4 s, which is less than the 0.7 s recycle, the flash must still be active.
        GameRun.Run("wait 0.4");
        Assert.True(flash.activeSelf);
        // The blast kills both nearby deer, giving two kills. The far one lives but has left its
        // Idle state.
        Assert.False(deer[0].IsAlive);
        Assert.False(deer[1].IsAlive);
        Assert.True(deer[2].IsAlive);
        Assert.IsNotType<Idle>(deer[2].CurrentState);
        Assert.Equal(2, level.KillCount);
    }
}
