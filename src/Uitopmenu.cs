/*
 * Singleton top bar shared by the menus and the in-level UI. It shows coins, gems, player level,
 * level progress and energy, and it keeps a stack of integer ids for the dialogs it opens. Most
 * openers push an id only when the stack is empty, and several also require LockLevel 0, so one
 * dialog is normally up at a time. CloseDialog pops the top id and closes the matching dialog.
 * Once the stack is empty, it restores the back and options buttons and the feature views for the
 * current menu or game state. Update refreshes energy and steps the displayed coin and gem counts
 * toward the stored totals each frame, and static members keep two free-reward cooldowns in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UITopMenu : SingletonUnity<UITopMenu>
{
    public  GameObject OptionsBtn;
    public  GameObject BackBtn;

    public UISlider LevelProgress;
    public  GameObject[] EnergyIcons;
    public  GameObject EnergyEff;
    public  GameObject CoinsAddBtn;
    public  UILabel CoinsLabel;

    public  GameObject GemsAddBtn;
    public  UILabel GemsLabel;

    public UILabel LevelLabel;

    public UIBuyCoins BuyCoinsDialog;
    public UIBuyCoinDialog BuyCoinDialog;
    public UIBuyEnergy BuyEnergyDialog;
    public UIGameInBuy GameInBuyDialog;

    public UIOptions OptionsDialog;
    public UIUseSummoner UseSummonerDialog;
    public UIOrganTipsDialog OrganTipsDialog;

    public ChangeWeaponDialog WeaponChangeDialog;

    public UIPlayerLevelUp LevelUpDialog;
    public ImportTipsDialog SpeedUpTipsDialog;
    public UIMissionTips MissionTipsDialog;

    /// <summary>
    /// Backing int for TopMenuState. Openers guarded by LockLevel == 0 refuse while it is nonzero,
    /// and ClickBackButton refuses once it reaches 2.
    /// </summary>
    public int LockLevel;
    public TopMenuGameState TopMenuState { get { return (TopMenuGameState)LockLevel; } set { LockLevel = (int)value; } }
    public enum TopMenuGameState { NONE = 0, SHOT_NONE_BTN = 2 }

    /// <summary>
    /// Set by each opener: the options button's current active state for the shop, energy, options
    /// and speed-up dialogs, and false for most others.
    /// </summary>
    private bool wasOptionsActive;
    /// <summary>
    /// Becomes true after the first InitInfo, which Start runs; SetTopShow refreshes the readouts
    /// only once it is set.
    /// </summary>
    private bool isInfoInited;

    private GameObject toastAchievementObject;

    /// <summary>
    /// Displayed coin and gem values, which UpdateCoins moves toward the stored totals by the step
    /// fields each frame.
    /// </summary>
    private int shownCoinsOne;
    private int shownCoinsTwo;
    private int coinsOneStep;
    private int coinsTwoStep;
    /// <summary>
    /// Energy last drawn; ShowPlayerEnery redraws the icons only when the stored energy differs
    /// from this.
    /// </summary>
    private int shownEnergy = -1;
    /// <summary>
    /// Ids of open dialogs, with the top last; the switch in CloseDialog maps each id to its
    /// dialog, e.g. 0 shop, 4 options, 6 weapon change, 11 notification.
    /// </summary>
    private List<int> dialogStack = new List<int>();

    /// <summary>
    /// One builder shared by every label update; each user clears it with Length = 0 first.
    /// </summary>
    private StringBuilder textBuilder = new StringBuilder(128);
    private UiDialog notifyDialog;

    private bool stateFlag;

    private UIUpgradeTipsDialog upgradeTipsDialog;

    private UIFiveStarDialog fiveStarDialog;
	
    /// <summary>
    /// Static, indexed by reward type 0 or 1; Awake creates the array once and reloads its values
    /// on every Awake.
    /// </summary>
    public static System.DateTime[] nextFreeDateTime;

    public void CancelNotify(object notifyValue)
    {
        // The dialog passes back notifyType + 11 (see ShowNotifyTipsDialog), so subtracting 11
        // recovers the type, e.g. 12 gives alarm index 1.
        int alarmIndex = (int)notifyValue - 11;
        PlayerDataManager.SaveNotification(alarmIndex, false);
        // Case 11 in CloseDialog leaves its entry in place, so the id is removed here first; if it
        // was the only entry, CloseDialog then only restores the buttons and feature views.
        if (dialogStack.Contains(11))
        {
            dialogStack.Remove(11);
        }
        CloseDialog();
        // Cleared so the next ShowNotifyTipsDialog builds a new dialog.
        this.notifyDialog = null;
    }

    public void ChangWeaponDialog(int weaponIndex, int slotIndex)
    {
        // Requires only an empty stack, not LockLevel 0; the dialog is pushed as id 6.
        if (dialogStack.Count == 0)
        {
            WeaponChangeDialog.OpenDialog(weaponIndex, slotIndex);
            this.wasOptionsActive = false;
            SetEnableOptions(false);
            dialogStack.Add(6);
        }
    }

    public void ClickBackButton()
    {
        // Each manager is checked on its own, so if both exist, both step back.
        if (SingletonUnity<MenuUIManager>.HasInstance)
        {
            // LockLevel of 2 or more blocks back navigation; several openers likewise need LockLevel to be
            // 0.
            if (LockLevel < 2)
            {
		        SingletonUnity<MenuUIManager>.Instance.BackPreState(); 	
            }
        }

        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            if (LockLevel < 2 )
            {
                SingletonUnity<GameInUIManager>.Instance.BackState(true); 
            }
        }
    }

    public void Awake()
    {
        // The add buttons start hidden and are not re-shown anywhere in this class.
        CoinsAddBtn.SetActive(false);
        GemsAddBtn.SetActive(false);
		
		if(nextFreeDateTime == null)
		{
			nextFreeDateTime = new System.DateTime[2];
		}
		for (int i = 0; i < nextFreeDateTime.Length; i++)
		{
			// A missing "FreeReward" key defaults to the current time, so that reward counts as
			// available almost at once.
			nextFreeDateTime[i] = System.DateTime.Parse(PlayerPrefs.GetString("FreeReward" + i, System.DateTime.Now.ToString()));
		}
    }

    public static void SetLastWatchTime(int type)
    {
		
        // The cooldown is one hour. The time is saved with DateTime.ToString so that Awake can
        // parse it back with DateTime.Parse.
        nextFreeDateTime[type] = System.DateTime.Now.AddSeconds(3600);
        PlayerPrefs.SetString("FreeReward" + type, nextFreeDateTime[type].ToString());
    }

    public static bool IsCoolingDownOver(int type)
    {
        // Strictly later than the stored time; equal times still count as cooling down.
        if (System.DateTime.Compare(System.DateTime.Now, nextFreeDateTime[type]) > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static string GetCoolingDownTime(int type)
    {
        System.TimeSpan ts;

        ts = nextFreeDateTime[type] - System.DateTime.Now;
        // Only hours, minutes and seconds are printed, so 1 h 2 min 5 s shows 01:02:05, and any
        // days are dropped.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
    }

    public void AddFreeReward(int type,int amount)
    {
        // Type 0 adds to the coin balance shown in CoinsLabel; any other type adds to the gem
        // balance shown in GemsLabel.
        if (type == 0) {
            PlayerDataManager.AddCoinsOne(amount);
        } else {
            PlayerDataManager.AddConisTwo(amount);
        }

    }


    public void ClickBuyDiamond()
    {
        OpenBuyCoins(0);
    }
    public void ClickBuyMoney()
    {
        OpenBuyCoins(1);
    }

    // The currency shop, id 0: page 0 sells gems for money, page 1 coins for gems.
    private void OpenBuyCoins(int page)
    {
        // Refused while any dialog is open or LockLevel is nonzero.
        if (dialogStack.Count == 0 && this.LockLevel == 0)
        {
            BuyCoinsDialog.OpenDialog(page);
            wasOptionsActive = this.OptionsBtn.active;
            SetEnableOptions(false);
            dialogStack.Add(0);
        }
    }
    public void ClickBuyEnergy()
    {
		// The interstitial is requested on every click, before the guard and whether or not the
		// dialog opens.
		CytarenSdk.Instance.ShowInterstitial();
        if (dialogStack.Count == 0 && this.LockLevel == 0)
        {
            BuyEnergyDialog.OpenDialog();
            wasOptionsActive = this.OptionsBtn.active;
            SetEnableOptions(false);
            dialogStack.Add(2);
            // The feature view stays hidden while this dialog is up; the empty-stack branch of
            // CloseDialog may show it again.
            SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        }

    }

    public void ClickGameInBuyBattery()
    {
        // No guard here: the in-game buy dialog stacks as id 3 over whatever is open. When it
        // closes last, case 3 of CloseDialog returns to the pause screen.
        GameInBuyDialog.OpenDialog(1);
        dialogStack.Add(3);
    }

    public void ClickGameInBuyDrink()
    {
        GameInBuyDialog.OpenDialog(0);
        dialogStack.Add(3);
    }

    public void ClickOptions()
    {
        if (dialogStack.Count == 0 && this.LockLevel == 0)
        {
            OptionsDialog.OpenDialog();
            wasOptionsActive = this.OptionsBtn.active;
            SetEnableOptions(false);
            dialogStack.Add(4);
			CytarenSdk.Instance.ShowInterstitial();
        }
    }

    public void ClikcHelpOverDialog()
    {
        if (dialogStack.Count == 0 && this.LockLevel == 0)
        {
            if (OrganTipsDialog == null)
            {
                // The prefab is created on first use, placed under the first UIRoot and reset to
                // unit scale after parenting; later calls reuse it.
                var dialogObject = Instantiate(Resources.Load("UIOrganTipsDialog")) as GameObject;
                dialogObject.transform.parent = UIRoot.list[0].transform;
                dialogObject.transform.localScale = Vector3.one;
                OrganTipsDialog = dialogObject.GetComponent<UIOrganTipsDialog>();
            }
            // Unlike the other openers, this one pushes no stack id.
            OrganTipsDialog.OpenDialog();
            this.wasOptionsActive = false;
            // Order matters here. SetEnableOptions(false) runs last and turns BackBtn on again, so
            // only the options button ends up hidden.
            this.SetBkAndOptionEnable(false);
            SetEnableOptions(false);
        }
    }

    public void ClikcPreOverDialog()
    {
        if (dialogStack.Count == 0 && this.LockLevel == 0)
        {
            UseSummonerDialog.OpenDialog();
            this.wasOptionsActive = false;
            SetEnableOptions(false);
            // This runs after SetEnableOptions(false), so both buttons stay hidden while the
            // summoner dialog is up.
            this.SetBkAndOptionEnable(false);
            dialogStack.Add(5);
        }
    }

    /// <summary>
    /// Pops the top id and closes its dialog, removing the entry before calling the dialog.
    /// Afterwards, an empty stack triggers the button and feature-view restoration.
    /// </summary>
    public void CloseDialog()
    {
        int count = dialogStack.Count;
        if (count != 0)
        {
            switch (dialogStack[count - 1])
            {
                case 0:
                    {
                        dialogStack.RemoveAt(count - 1);
                        BuyCoinsDialog.CloseDialog();
                        break;
                    }
                case 1:
                    {
                        dialogStack.RemoveAt(count - 1);
                        BuyCoinDialog.CloseDialog();
                        // A buy dialog closing during the game's pre-over state keeps the back and
                        // options buttons hidden.
                        if (SingletonUnity<GameInUIManager>.HasInstance && SingletonUnity<GameInUIManager>.Instance.CurrentState == GameInUIManager.State.GamePreOverState)
                        {
                            this.SetBkAndOptionEnable(false);
                        }
                        break;
                    }
                case 2:
                    {
                        dialogStack.RemoveAt(count - 1);
                        BuyEnergyDialog.CloseDialog();
                        break;
                    }
                case 3:
                    {
                        dialogStack.RemoveAt(count - 1);
                        GameInBuyDialog.CloseDialog();
                        // Resumes the pause screen only when the in-game buy dialog was the last
                        // open dialog.
                        if (this.dialogStack.Count == 0)
                        {
                            SingletonUnity<GameInUIManager>.Instance.ReturnPause();
                        }
                        break;
                    }
                case 4:
                    {
                        dialogStack.RemoveAt(count - 1);
                        OptionsDialog.CloseDialog();
                        break;
                    }
                case 5:
                    {
                        dialogStack.RemoveAt(count - 1);
                        UseSummonerDialog.CloseDialog();
                        break;
                    }
                case 6:
                    {
                        dialogStack.RemoveAt(count - 1);
                        WeaponChangeDialog.CloseDialog();
                        break;
                    }
                case 7:
                    {
                        dialogStack.RemoveAt(count - 1);
                        LevelUpDialog.CloseDialog();
                        break;
                    }
                case 8:
                    {
                        dialogStack.RemoveAt(count - 1);
                        SpeedUpTipsDialog.CloseDialog();
                        break;
                    }
                case 9:
                    {
                        dialogStack.RemoveAt(count - 1);
                        fiveStarDialog.CloseDialog();
                        break;
                    }
                case 10:
                    {
                        dialogStack.RemoveAt(count - 1);
                        upgradeTipsDialog.CloseDialog();
                        break;
                    }
                // The notification entry is not popped here; YesNotify and CancelNotify remove it
                // before calling CloseDialog.
                case 11:
                    break;
                case 12:
                    {
                        dialogStack.RemoveAt(count - 1);
                        MissionTipsDialog.CloseDialog();
                        break;
                    }
                case 13:
                    {
                        dialogStack.RemoveAt(count - 1);
                        // The help dialog is created lazily, so it may not exist yet.
                        if (OrganTipsDialog != null)
                        {
                            OrganTipsDialog.CloseDialog();
                        }
                        break;
                    }
                default:
                    {
                        // Unknown ids are popped with no dialog to close.
                        dialogStack.RemoveAt(count - 1);
                        break;
                    }
            }
        }
            // This also runs when CloseDialog is called with the stack already empty.
            if (dialogStack.Count == 0)
            {
                // Default after the last dialog closes: options hidden and back shown. Options
                // return only in the menu's NoneState.
                SetEnableOptions(false);
                if (SingletonUnity<MenuUIManager>.HasInstance)
                {
                    SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(true);
                    if (SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.ShowMissionState ||
                        SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.ShowWeaponState)
                    {
                        if (SingletonUnity<UITopMenu>.Instance.NoDialogOpen)
                        {
                            //没有弹出系列
                            SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(0);
                        }
                    }
                    else
                    {
                        if (SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.NoneState)
                        {
                            SetEnableOptions(true);
                        }
                    }
                }

                if (SingletonUnity<GameInUIManager>.HasInstance)
                {
                    // In the level, feature view 1 comes back only when the pause screen is
                    // current.
                    if (SingletonUnity<GameInUIManager>.Instance.CurrentState == GameInUIManager.State.GamePauseState)
                    {
                        SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(1);
                    }

                }
            }
    }

    /// <summary>
    /// Resyncs every readout to the stored data. The coin counters are snapped, so UpdateCoins has
    /// nothing to animate afterwards.
    /// </summary>
    private void InitInfo()
    {
        ShowConisOne();
        ShowConisTwo();
        ShowPlayerLevel();
        InitPlayEneryShow();
        isInfoInited = true;
    }

    public void OpenBuyCoinDialog(int coinType, int shortage)
    {
        // Shows only a toast: coinType 1 gives the not-enough-gem text, and any other value gives
        // the not-enough-cash text.
        if (coinType == 1)
        {
            CytarenSdk.showToast(LocalizationText.GetLocalizeTextByKey("NotEnoughGem")); 
        }
        else
        {
            CytarenSdk.showToast(LocalizationText.GetLocalizeTextByKey("NotEnoughCash")); 
        }
    }

    public void OpenFiveStarTips()
    {
        // Checks only for an empty stack, then pushes id 9 and reports the rating event.
        if (dialogStack.Count == 0)
        {
            if (fiveStarDialog == null)
            {
                GameObject dialogObject = GameObject.Instantiate(Resources.Load("UIFiveStarDialog")) as GameObject;
                dialogObject.transform.parent = UIRoot.list[0].transform;
                dialogObject.transform.localScale = Vector3.one;
                fiveStarDialog = dialogObject.GetComponent<UIFiveStarDialog>();
            }
            wasOptionsActive = false;
            SetEnableOptions(false);
            dialogStack.Add(9);
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_RATETIPS);
        }
    }

    public void OpenLevelUpDialog()
    {
        // Opens only inside a level, where GameInUIManager exists, and only with an empty stack.
        if (dialogStack.Count == 0 && SingletonUnity<GameInUIManager>.HasInstance)
        {
            LevelUpDialog.OpenDialog();
            wasOptionsActive = false;
            SetEnableOptions(false);
            dialogStack.Add(7);
        }
    }

    public void OpenTips(LevelData levelData, UIWidget anchorWidget)
    {
        // No guard: the tips are pushed as id 12 even over another dialog.
        wasOptionsActive = false;
        SetEnableOptions(false);
        dialogStack.Add(12);
        MissionTipsDialog.ShowTips(levelData, anchorWidget);
    }

    public void OpenUpgradeTips()
    {
        if (dialogStack.Count == 0)
        {
            // Case 10 of CloseDialog destroys this object through UIUpgradeTipsDialog.CloseDialog.
            // Unity's == null is then true for the destroyed component, so the next call
            // instantiates a fresh one.
            if (upgradeTipsDialog == null)
            {
                GameObject dialogObject = Instantiate(Resources.Load("UIUpgradeTipsDialog")) as GameObject;
                dialogObject.transform.parent = UIRoot.list[0].transform;
                dialogObject.transform.localScale = Vector3.one;
                upgradeTipsDialog = dialogObject.GetComponent<UIUpgradeTipsDialog>();
            }
            wasOptionsActive = false;
            SetEnableOptions(false);
            dialogStack.Add(10);
        }
    }

    public void SetBkAndOptionEnable(bool enable)
    {
        // Does nothing while the top bar itself is inactive.
        if (gameObject.active)
        {
            OptionsBtn.SetActive(enable);
			BackBtn.SetActive(enable);
        }
    }

    public void SetEnableOptions(bool enable)
    {
        if (gameObject.active)
        {
            OptionsBtn.SetActive(enable);
            // The two objects are switched oppositely: enabling options hides BackBtn, and
            // disabling shows it.
            BackBtn.SetActive(!enable);
        }
    }

    public void SetEnergyDepth()
    {
    }

    public void SetTopShow(bool show)
    {
        NGUITools.SetActive(this.gameObject, show);
        // Readouts are refreshed only on a re-show after Start has initialized them once.
        if (show && this.isInfoInited)
        {
            InitInfo();
        }
    }

    public void ShowConisOne()
    {
        textBuilder.Length = 0;
        // The shown value is snapped to the stored total, so UpdateCoins will not animate toward
        // it.
        shownCoinsOne = PlayerDataManager.GetCurrentCoinsOne();
        textBuilder.AppendFormat("{0}", PlayerDataManager.GetCurrentCoinsOne());
        CoinsLabel.text = textBuilder.ToString();
    }

    public void ShowConisTwo()
    {
        textBuilder.Length = 0;
        shownCoinsTwo = PlayerDataManager.GetCurrentCoinsTwo();
        textBuilder.AppendFormat("{0}", PlayerDataManager.GetCurrentCoinsTwo());
        GemsLabel.text = textBuilder.ToString();
    }

    public void ShowNotifyTips(int notifyType)
    {
        if (PlayerDataManager.ReadNotificationTips(notifyType))
        {
            ShowNotifyTipsDialog(notifyType);
            PlayerDataManager.SaveNotificationTips(notifyType);
            if (notifyType == 0)
            {
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_USEENERGY, GameManger.PARAM_ENERGYNOTIFY, PlayerDataManager.GetPlayerLevel().ToString());
            }
            else
            {
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_WEAPONUPGRADE, GameManger.PARAM_UPGRADENOTIFY, PlayerDataManager.GetPlayerLevel().ToString());
            }
        }
    }

    public void ShowNotifyTipsDialog(int notifyType)
    {
        // A new dialog is built only if none is pending. The callbacks get notifyType + 11 back,
        // e.g. type 1 passes 12.
        if (this.notifyDialog == null)
        {
            GameObject dialogObject = GameObject.Instantiate(Resources.Load("UIDialog")) as GameObject;
            dialogObject.transform.parent = UIRoot.list[0].transform;
            dialogObject.transform.localScale = Vector3.one;
            this.notifyDialog = dialogObject.GetComponent<UiDialog>();
            object[] dialogParams = new object[] { notifyType + 11 };
            notifyDialog.InitDialog(this.YesNotify, this.CancelNotify, dialogParams);
        }
        this.wasOptionsActive = false;
        SetEnableOptions(false);
        // Id 11 is pushed on every call, even when the dialog already existed.
        dialogStack.Add(11);
    }

    public void InitPlayEneryShow()
    {
        shownEnergy = PlayerDataManager.GetPlayerEnergy();
        for (int i = 0; i < EnergyIcons.Length; ++i)
        {
            // Each icon stands for 2 energy: with 7 energy, 7 / 2 = 3 icons are lit.
            if (i < this.shownEnergy / 2)
            {
                this.EnergyIcons[i].SetActive(true);
            }
            else
            {
                this.EnergyIcons[i].SetActive(false);
            }
        }
    }

    public void ShowPlayerEnery()
    {
        if (this.shownEnergy != PlayerDataManager.GetPlayerEnergy())
        {
            // A drop shows the loss on EnergyEff, e.g. going from 10 to 8 shows "-2". A rise only
            // updates the icons.
            int energyLost = this.shownEnergy - PlayerDataManager.GetPlayerEnergy();
            if (energyLost > 0)
            {
                this.EnergyEff.SetActive(true);
                EnergyEff.GetComponentInChildren<UILabel>().text = (-energyLost).ToString();
            }
            this.shownEnergy = PlayerDataManager.GetPlayerEnergy();
            for (int i = 0; i < EnergyIcons.Length; ++i)
            {
                if (i < shownEnergy / 2)
                {
                    this.EnergyIcons[i].SetActive(true);
                }
                else
                {
                    this.EnergyIcons[i].SetActive(false);
                }
            }
        }
    }

    public void EneryEffectFinished()
    {
        // Hides the loss popup that ShowPlayerEnery shows.
        EnergyEff.SetActive(false);
    }

    public void ShowPlayerLevel()
    {
        textBuilder.Length = 0;
        textBuilder.AppendFormat("{0}", PlayerDataManager.GetPlayerLevel());
        LevelLabel.text = textBuilder.ToString();
        ShowPlayerProgress();
    }

    public void ShowPlayerProgress()
    {
        float value = PlayerDataManager.GetPlayerLevelProgress();
        // Changes under 0.001 are ignored, so the slider is not rewritten every time the progress
        // is shown.
        if (Mathf.Abs(this.LevelProgress.value - value) > 0.001f)
        {
            this.LevelProgress.value = value;
        }
    }

    public void ShowSpeedUpTips(System.Action<object> onYes, System.Action<object> onNo, params object[] args)
    {
        // Same guard as the shop; the callbacks and args pass straight to the speed-up dialog.
        if (dialogStack.Count == 0 && this.LockLevel == 0)
        {
            SpeedUpTipsDialog.OpenDialog(onYes, onNo, args);
            wasOptionsActive = this.OptionsBtn.active;
            SetEnableOptions(false);
            dialogStack.Add(8);
        }
    }

    private void Start()
    {
        // The only place this class first runs InitInfo, which sets isInfoInited.
        InitInfo();
    }

    public void Toast(AchievementData achievementData, float duration)
    {
        // One toast object is created lazily and reused; each call reactivates it and
        // re-initializes it with the new achievement.
        if (toastAchievementObject == null)
        {
            toastAchievementObject = Instantiate(Resources.Load("ToastAchievementDialog")) as GameObject;
            toastAchievementObject.transform.parent = UIRoot.list[0].transform;
            toastAchievementObject.transform.localScale = Vector3.one;
        }
        toastAchievementObject.SetActive(true);
        ToastAchievementDialog toastAchievement = toastAchievementObject.GetComponent<ToastAchievementDialog>();
        if (toastAchievement != null)
        {
            toastAchievement.Init(achievementData, duration);
        }
    }

    private void Update()
    {
		// Energy is updated before ShowPlayerEnery, so the comparison uses this frame's value.
		PlayerDataManager.UpdatePlayerEnergy();
        ShowPlayerEnery();
        UpdateCoins();
    }

    public void UpdateCoins()
    {
        if (this.shownCoinsOne != PlayerDataManager.GetCurrentCoinsOne())
        {
            // The step is one twentieth of the gap, but never below 50. A gap of 400 gives 20,
            // clamped to 50, so 8 frames. A gap of 5000 moves 250 per frame, about 20 frames. Any
            // overshoot is snapped to the target.
            coinsOneStep = Mathf.Clamp(Mathf.Abs(this.shownCoinsOne - PlayerDataManager.GetCurrentCoinsOne()) / 20, 50, int.MaxValue);
            if (this.shownCoinsOne > PlayerDataManager.GetCurrentCoinsOne())
            {
                shownCoinsOne -= coinsOneStep;
                if (this.shownCoinsOne < PlayerDataManager.GetCurrentCoinsOne())
                {
                    shownCoinsOne = PlayerDataManager.GetCurrentCoinsOne();
                }
            }
            else
            {
                shownCoinsOne += coinsOneStep;
                if (this.shownCoinsOne > PlayerDataManager.GetCurrentCoinsOne())
                {
                    shownCoinsOne = PlayerDataManager.GetCurrentCoinsOne();
                }
            }
            textBuilder.Length = 0;
            textBuilder.AppendFormat("{0}", this.shownCoinsOne);
            CoinsLabel.text = textBuilder.ToString();
        }

        if (this.shownCoinsTwo != PlayerDataManager.GetCurrentCoinsTwo())
        {
            // Gems use a minimum step of 3: a gap of 10 rises by 3, 3 and 3 and then snaps the
            // last 1.
            coinsTwoStep = Mathf.Clamp(Mathf.Abs(this.shownCoinsTwo - PlayerDataManager.GetCurrentCoinsTwo()) / 20, 3, int.MaxValue);
            if (this.shownCoinsTwo > PlayerDataManager.GetCurrentCoinsTwo())
            {
                shownCoinsTwo -= coinsTwoStep;
                if (this.shownCoinsTwo < PlayerDataManager.GetCurrentCoinsTwo())
                {
                    shownCoinsTwo = PlayerDataManager.GetCurrentCoinsTwo();
                }
            }
            else
            {
                shownCoinsTwo += coinsTwoStep;
                if (this.shownCoinsTwo > PlayerDataManager.GetCurrentCoinsTwo())
                {
                    shownCoinsTwo = PlayerDataManager.GetCurrentCoinsTwo();
                }
            }
            textBuilder.Length = 0;
            textBuilder.AppendFormat("{0}", this.shownCoinsTwo);
            GemsLabel.text = textBuilder.ToString();
        }
    }


    public void YesNotify(object notifyValue)
    {
        // Same as CancelNotify but saves true, then reports the acceptance as an energy event for
        // index 0 and a weapon-upgrade event otherwise.
        int alarmIndex = (int)notifyValue - 11;
        PlayerDataManager.SaveNotification(alarmIndex, true);
        if (dialogStack.Contains(11))
        {
            dialogStack.Remove(11);
        }
        CloseDialog();
        this.notifyDialog = null;
        if (alarmIndex == 0)
        {
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_USEENERGY, GameManger.PARAM_ENERGYNOTIFYYES, PlayerDataManager.GetPlayerLevel().ToString());
        }
        else
        {
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_WEAPONUPGRADE, GameManger.PARAM_UPGRADENOTIFYYES, PlayerDataManager.GetPlayerLevel().ToString());
        }
    }
    public bool NoDialogOpen
    {
        get
        {
            return this.dialogStack.Count == 0;
        }
    }
    public bool IsBuyCoinDialogOnTop
    {
       get
        {
            // True only when the topmost dialog is the buy coin dialog, id 1; NoDialogOpen guards the
            // index against an empty stack.
            return !NoDialogOpen && dialogStack[dialogStack.Count - 1] == 1;
        }
    }

    public GameObject BackButton
    {
        get { return this.BackBtn; }
    }
}
