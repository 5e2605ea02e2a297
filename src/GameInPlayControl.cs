/*
 * Runs the play screen of a level: Start wires each button's onClick to a handler here, and Update
 * refreshes the time, objective and magazine labels and the sight panel's battery each frame, then
 * moves the tutorial hints on. Every handler reads the current player afresh from GameManger.
 * Coolant and grenades are spent through PlayerDataManager, and when none is left
 * GameInUIManager's buy state opens instead. Hints advance through helpStep, and a hint that
 * points the hand sets GameHelperManager's target just before ShowHelpState, which takes that
 * target and clears it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play screen (GameInUIManager.PlayPanel): pause, scope, shot, reload, thermal, coolant
/// (battery) and stun grenade (drink) buttons, the time, mission and magazine labels, the
/// thermal battery of the sight panel and the tutorial hints of a level. The buttons are wired
/// here, so the view leaves their onClick empty. UIGameInBuy sends "ClickUseDrink" and
/// "ClickUseBattery" after a purchase.
/// </summary>
public class GameInPlayControl : MonoBehaviour
{
    public UIButton PauseButton;
    public UIButton ScopeButton;
    public UIButton ShotButton;
    public UIButton ReloadButton;
    public UIButton InfraredButton;
    public UIButton BatteryButton;
    public UIButton DrinkButton;
    public UILabel TimeLabel;
    public UILabel ObjectLabel;
    public UILabel BulletLabel;

    /// <summary>
    /// The kill count last written to ObjectLabel; the label is rebuilt only when the count
    /// changes.
    /// </summary>
    private int shownKills = -1;
    /// <summary>
    /// The hint stage within this level: 0 before the first hint, then 1 and 2 as the stage's hints
    /// are shown.
    /// </summary>
    private int helpStep;
    /// <summary>
    /// The kill count at the last "shoot the next one" hint, so each new kill triggers that hint
    /// once.
    /// </summary>
    private int helpKills;
    /// <summary>
    /// Keeps the coolant tip to one showing for the life of this screen.
    /// </summary>
    private bool batteryTipsShown;

    private void Start()
    {
        EventDelegate.Add(this.PauseButton.onClick, this.ClickPause);
        EventDelegate.Add(this.ScopeButton.onClick, this.ClickScope);
        EventDelegate.Add(this.ShotButton.onClick, this.ClickShot);
        EventDelegate.Add(this.ReloadButton.onClick, this.ClickReload);
        EventDelegate.Add(this.InfraredButton.onClick, this.ClickInfrared);
        EventDelegate.Add(this.BatteryButton.onClick, this.ClickUseBattery);
        EventDelegate.Add(this.DrinkButton.onClick, this.ClickUseDrink);
    }

    private Player CurrentPlayer
    {
        get { return SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer; }
    }

    public void ClickPause()
    {
        SingletonUnity<GameInUIManager>.Instance.ClickBackState();
    }

    public void ClickScope()
    {
        // Toggles the sight from the weapon's current scope state.
        this.CurrentPlayer.SetSight(!this.CurrentPlayer.Weapon.InScope);
    }

    public void ClickShot()
    {
        this.CurrentPlayer.Fire();
    }

    public void ClickReload()
    {
        this.CurrentPlayer.Weapon.Reload();
    }

    /// <summary>
    /// Turns the thermal view on or off; with an overheated battery the coolant is offered.
    /// </summary>
    public void ClickInfrared()
    {
        Sight sight = this.CurrentPlayer.Weapon.WeaponSight;
        // The infrared check comes first, so switching the thermal view off works even with an
        // empty battery.
        if (SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared)
        {
            sight.SetInfrared(false);
        }
        else if (sight.HasGoggles && sight.Battery <= 0f)
        {
            // With goggles and no battery left, the thermal button acts as the coolant button,
            // which may open the shop.
            this.ClickUseBattery();
        }
        else
        {
            sight.SetInfrared(true);
        }
    }

    public void ClickUseBattery()
    {
        if (PlayerDataManager.UseBattery())
        {
            this.CurrentPlayer.UseProp(Player.PropType.Battery);
            GameHelperManager help = SingletonUnity<GameHelperManager>.Instance;
            // Only the coolant step is closed here; any other tutorial step stays on screen.
            if (help.IsHelpIndexState(GameHelperManager.HELPINDEXSTATE.BATTERY_USE_TIPS))
            {
                // The coolant tip has been followed.
                help.SetDialogEnable(false);
                help.SetHandEnable(false);
            }
        }
        else
        {
            this.OpenBuy(1);
        }
    }

    public void ClickUseDrink()
    {
        if (PlayerDataManager.UseDrink())
        {
            this.CurrentPlayer.UseProp(Player.PropType.Drink);
        }
        else
        {
            this.OpenBuy(0);
        }
    }

    /// <summary>
    /// None left: the in-game shop for it (BuyType: 0 drink, 1 battery) pauses the level; the buy
    /// panel's GameBuyControl opens the dialog.
    /// </summary>
    private void OpenBuy(int type)
    {
        // BuyType is set before the state change so the buy screen knows which item to offer.
        SingletonUnity<GameInUIManager>.Instance.BuyType = type;
        SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameBuyState);
    }

    private void Update()
    {
        Player player = this.CurrentPlayer;
        if (player == null)
        {
            return;
        }
        LevelManager levelManager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        // Rounding up keeps the clock from showing 0:00 early: 0.4 s left shows 0:01, and 125 s
        // shows 2:05.
        int seconds = Mathf.CeilToInt(levelManager.TimeLeft);
        this.TimeLabel.text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
        if (this.shownKills != levelManager.KillCount)
        {
            this.shownKills = levelManager.KillCount;
            this.ObjectLabel.text = StringUtil.GetPlayingObjectInfoStr(levelManager);
        }
        Weapon weapon = player.Weapon;
        // While reloading the label shows the localized reload text instead of bullets over
        // capacity, such as 3/5.
        this.BulletLabel.text = weapon.IsReloading ? LocalizationText.GetLocalizeTextByKey("BtnReload") : weapon.Bullets + "/" + weapon.Data.magazineCapacity;
        GameObject sightPanel = SingletonUnity<GameInUIManager>.Instance.SightPanel;
        GameInSightUIControl sightUI = sightPanel.GetComponent<GameInSightUIControl>();
        // The battery slider and state are only pushed while the sight panel is shown.
        if (sightUI != null && sightPanel.active)
        {
            sightUI.InfraredSlider.value = weapon.WeaponSight.Battery;
            sightUI.SetBatteryState(weapon.WeaponSight.Battery > 0f);
        }
        this.UpdateHelp(weapon, levelManager);
    }

    /// <summary>
    /// Tutorial hints: look around then shoot (truck), open the sight (shot), turn the thermal view
    /// on then shoot (thermal), and the coolant once the goggles overheat.
    /// </summary>
    private void UpdateHelp(Weapon weapon, LevelManager levelManager)
    {
        GameHelperManager help = SingletonUnity<GameHelperManager>.Instance;
        bool infrared = SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared;
        if (help.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE))
        {
            // Step 0 is tested first, so the look-around hint always comes before either shooting
            // hint.
            if (this.helpStep == 0)
            {
                help.ShowHelpState(GameHelperManager.HELPINDEXSTATE.TRUCK_LOOK_TURN_STATE);
                this.helpStep = 1;
            }
            else if (levelManager.KillCount > this.helpKills && levelManager.CurrentLeveState == LevelManager.LevelState.NONE)
            {
                // A kill while the level state is NONE shows the next-target hint; this branch is
                // tested before the in-view one, so a kill outranks a sighting.
                this.helpKills = levelManager.KillCount;
                help.ShowHelpState(GameHelperManager.HELPINDEXSTATE.TRUCK_SHOT_NEXT_STATE);
                this.helpStep = 2;
            }
            else if (this.helpStep == 1 && this.IsAnimalInView())
            {
                // The target must be set before ShowHelpState, which hands it to the hand pointer
                // and clears it.
                help.SetTargetObject(this.ShotButton.gameObject);
                help.ShowHelpState(GameHelperManager.HELPINDEXSTATE.TRUCK_SHOT_STATE);
                this.helpStep = 2;
            }
        }
        else if (help.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
        {
            // The sight hint appears only when the scope is closed at the start of the stage.
            if (this.helpStep == 0 && !weapon.InScope)
            {
                help.SetTargetObject(this.ScopeButton.gameObject);
                help.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_OPEN_SIGHT_STATE);
                this.helpStep = 1;
            }
        }
        else if (help.GetHelperState(GameHelperManager.HelpState.THERMAL_STATE))
        {
            // The thermal stage first waits for the scope to open, then points at the thermal
            // button and waits for the view to turn infrared.
            if (this.helpStep == 0 && weapon.InScope)
            {
                help.SetTargetObject(this.InfraredButton.gameObject);
                help.ShowHelpState(GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_CLICK_THERMAL);
                this.helpStep = 1;
            }
            else if (this.helpStep == 1 && infrared)
            {
                help.ShowHelpState(GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_SHOT_STATE);
                this.helpStep = 2;
            }
        }
        // The coolant tip needs the scope open, goggles fitted, an empty battery and at least one
        // coolant in stock.
        if (!this.batteryTipsShown && weapon.InScope && weapon.WeaponSight.HasGoggles && weapon.WeaponSight.Battery <= 0f && PlayerDataManager.GetBattery() > 0)
        {
            this.batteryTipsShown = true;
            help.SetTargetObject(this.BatteryButton.gameObject);
            help.ShowHelpState(GameHelperManager.HELPINDEXSTATE.BATTERY_USE_TIPS);
        }
    }

    private bool IsAnimalInView()
    {
        Camera camera = SingletonUnity<PlayerCamera>.Instance.GetComponent<Camera>();
        List<Animal> animals = ListedUnity<Animal>.List;
        for (int i = 0; i < animals.Count; i++)
        {
            // Dead and inactive animals do not count as visible.
            if (animals[i].IsAlive && animals[i].gameObject.active)
            {
                Vector3 point = camera.WorldToScreenPoint(animals[i].Position);
                // A positive z rules out points behind the camera; x and y must fall inside the
                // screen rectangle.
                if (point.z > 0f && point.x >= 0f && point.x <= Screen.width && point.y >= 0f && point.y <= Screen.height)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
