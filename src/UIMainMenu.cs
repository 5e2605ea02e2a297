/*
 * Runs the main menu screen. The camera sweeps back and forth along MenuCameraPath, and a finger
 * or mouse drag can take it over. When the menu manager enters the menu state, the screen also
 * refreshes its badges, the offer button, the tutorial hook and the seven-day bonus dialog. Awake
 * subscribes EnterState1 and ExitState to MenuUIManager, and OnDestroy removes them, so the two
 * must stay paired. Update polls input through TouchEvent, which switches cameraMoveState to 3
 * while dragging and back to resumeMoveState on release. LateUpdate advances pathPosition
 * according to that state and places MenuCamera from the path. Click handlers forward to
 * MenuUIManager states or GameManger actions.
 */
using System;
using System.Text;
using UnityEngine;

public class UIMainMenu : SingletonUnity<UIMainMenu>
{
    public CameraPath MenuCameraPath;

    public Transform MenuCamera;

    public GameObject PlayBtn;

    public GameObject LimitedOfferBtn;

    public GameObject gameObject_2;

    public GameObject FreeGiftBtn;

    public GameObject ShowFreeGiftInfo;

    public UILabel FreeGiftInfo;

    public UILabel AchievementBadgeLabel;

    public GameObject AchievementBadge;

    public UILabel uilabel_1;

    public GameObject ShopNewBadge;

    /// <summary>
    /// Starts 1024 days ahead so that any real offer end found by InitSpecialOffer is earlier and
    /// replaces it; InitSpecialOffer only ever lowers this value.
    /// </summary>
    private DateTime offerEndTime = DateTime.UtcNow.AddDays(1024.0);

    /// <summary>
    /// Per-second step along the path is cameraSpeed * pathSpeedFactor; with PathLength 10 the
    /// factor is 0.2 / 10 = 0.02, the step is 0.01, and a full sweep from 0 to 1 takes 100 seconds.
    /// </summary>
    private float cameraSpeed = 0.5f;

    /// <summary>
    /// Normalized position on MenuCameraPath, kept within 0..1 and handed to Evaluate every
    /// LateUpdate.
    /// </summary>
    private float pathPosition = 0.5f;

    private float baseSpeed = 0.2f;

    private bool hasLimitedOffer;

    /// <summary>
    /// Zero until Start computes it, so the sweep states do not move the camera before then.
    /// </summary>
    private float pathSpeedFactor;

    /// <summary>
    /// Drag target; while sweeping it is kept equal to pathPosition so a new drag starts from where
    /// the camera is.
    /// </summary>
    private float targetPathPosition;

    /// <summary>
    /// Static, so it is shared by every instance and is not reset by this class; once
    /// ShowSevenDayBouns sets it, the automatic bonus check does not run again.
    /// </summary>
    public static bool SevenDayBonusChecked;

    /// <summary>
    /// Rotation passed with weaponPosition to CreateWeapon in LoadWeapon.
    /// </summary>
    private Vector3 weaponRotation = new Vector3(359.9283f, 222.3534f, 88.88901f);

    private StringBuilder timeBuilder = new StringBuilder(512);

    /// <summary>
    /// 0 sweeps toward 1, 1 sweeps toward 0, and 3 eases toward targetPathPosition during a drag;
    /// any other value leaves pathPosition unchanged.
    /// </summary>
    private int cameraMoveState;

    /// <summary>
    /// State restored when a drag ends. It is -1 until EnterState1 sets it, so releasing a drag
    /// before then leaves the camera still.
    /// </summary>
    private int resumeMoveState = -1;

    /// <summary>
    /// Vector2.zero also means "no drag in progress" on the mouse path.
    /// </summary>
    private Vector2 lastTouchPosition = Vector2.zero;

    private Vector2 dragDelta;

    /// <summary>
    /// -1 means no finger is tracked; only the tracked finger moves the target.
    /// </summary>
    private int activeFingerId = -1;

    private string timeFormat = "{0:D2}:{1:D2}:{2:D2}";

    public GameObject DailyQuestTips;

    public GameObject DailyQuestPanel;

    private Vector3 weaponPosition = new Vector3(-3.155223f, 0.7630245f, 1.417437f);

    protected override void Awake()
    {
        // The offer button stays hidden until InitSpecialOffer finds a timed package.
        LimitedOfferBtn.SetActive(false);
        FreeGiftBtn.SetActive(true);
        SingletonUnity<MenuUIManager>.Instance.ExitState += ExitState;
        SingletonUnity<MenuUIManager>.Instance.EnterFourParmState += EnterState1;
    }

    /// <summary>
    /// While the truck tutorial step is active, this locks the top menu, hands PlayBtn to the
    /// helper and shows the start hint. It returns true so that EnterState1 skips the bonus dialog.
    /// </summary>
    private bool CheckHelper()
    {
        if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE))
        {
            SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
            SingletonUnity<GameHelperManager>.Instance.AddPanel(PlayBtn, 13);
            SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.TRUCK_START_SHOW_STATE, true);
            return true;
        }
        return false;
    }

    public void ClickAchievement()
    {
        SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.AchievementState);
    }

    public void ClickBouns()
    {
        // Values below -1 only produce the offline toast; any other value, including -1, opens the
        // dialog with parameters 5 and the reward.
        int sevenDayReward = PlayerDataManager.GetSevenDayReward();
        if (sevenDayReward < -1)
        {
            SingletonUnity<MenuUIManager>.Instance.Toast("You're currently offline.Please check your connection to claim your bonus.", 2f);
            return;
        }
        object[] dialogParams = new object[]
        {
        5,
        sevenDayReward
        };
        SingletonUnity<MenuUIManager>.Instance.OpenDialog(null, null, dialogParams);
    }

    public void ClickOpenSpecialOffer()
    {
        SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.SpecialOfferState);
    }

    public void ClickOpenSpecialOfferWeapon()
    {
        SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopMenuState);
    }

    public void ClickPlayButton()
    {
        // During the truck tutorial the mission list is skipped and the current level-mode mission
        // of the current region starts at once.
        if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE))
        {
            LevelData currentMissionByMode = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.GetCurrentMissionByMode(PlayerDataManager.GetCurrentRegionName(), LevelData.MissionMode.LevelMode);
            SingletonDontDestoryUnity<GameManger>.Instance.SetLevel(currentMissionByMode, 0.001f);
            return;
        }
        SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShowMissionState);
    }

    public void ClickMoreGameBtn()
    {
        SingletonDontDestoryUnity<GameManger>.Instance.DirectToMoreGame();
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_MOREGAME);
    }

    private void OnEnable()
    {
        // Refreshes the tips marker each time the menu object becomes active.
        DailyQuestTips.SetActive(DailyQuestManager.ChackGetTips());
    }

    // Opens the daily quest panel, or closes it when it is open (its close button comes here too).
    public void ClickDailyQuestBtn()
    {
        DailyQuestPanel.SetActive(!DailyQuestPanel.activeSelf);
        DailyQuestTips.SetActive(DailyQuestManager.ChackGetTips());
    }

    public void ClickRate()
    {
        SingletonDontDestoryUnity<GameManger>.Instance.DirectToMarket();
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_RATE);
    }

    private void GetFreeCoin()
    {
        PlayerDataManager.AddCoinsOne(2000);
        PlayerDataManager.AddConisTwo(20);
        // Saves before the notice appears, so the grant is stored whatever happens to the notice.
        PlayerDataManager.Save();
        ShowGiftInfo(2000, 20);
    }

    private void ShowGiftInfo(int coins, int diamond)
    {
        ShowFreeGiftInfo.SetActive(true);
        FreeGiftInfo.text = "Gain: " + coins + "Coins，" + diamond + "diamonds.";
        // Invoke finds HideGiftInfo by its name string, so renaming that method stops the notice
        // from hiding, with no compile error.
        Invoke("HideGiftInfo", 2f);
    }

    private void HideGiftInfo()
    {
        ShowFreeGiftInfo.SetActive(false);
    }

    private void EnterState1(MenuUIManager.UIState newState, MenuUIManager.UIState oldState, object firstParam, object secondParam)
    {
        // Only entry into ShowMenuState matters; the camera restarts at the path midpoint,
        // sweeping forward, and any tracked finger is dropped.
        if (newState == MenuUIManager.UIState.ShowMenuState)
        {
            cameraMoveState = 0;
            pathPosition = 0.5f;
            targetPathPosition = 0.5f;
            resumeMoveState = 0;
            activeFingerId = -1;
            SingletonUnity<UITopMenu>.Instance.SetEnableOptions(true);
            if (!CheckHelper())
            {
                ShowSevenDayBouns();
            }
            // Resetting to the far future first keeps an end time from an earlier visit from
            // surviving, since InitSpecialOffer only lowers it.
            offerEndTime = DateTime.UtcNow.AddDays(1024.0);
            InitSpecialOffer();
            InitAchievement();
            showMoreGameTips();
            InitSpecialWeapon();
        }
    }

    private void ExitState(MenuUIManager.UIState state, int param)
    {
    }

    private void InitAchievement()
    {
        int achievementState = Singleton<AchievementManager>.Instance.GetAchievementState();
        // A count of 1 to 9 shows the number and anything above shows "!", so a count of 12 shows
        // "!"; zero or less hides the badge.
        AchievementBadge.SetActiveRecursively(achievementState > 0);
        if (achievementState <= 0)
        {
            return;
        }
        if (achievementState > 9)
        {
            AchievementBadgeLabel.text = "!";
            return;
        }
        AchievementBadgeLabel.text = achievementState.ToString();
    }

    private void InitSpecialOffer()
    {
        hasLimitedOffer = false;
        var packageDataList = DataManager.GetPackageDataList();
        if (packageDataList.Count == 0)
        {
            // With no packages at all the button is hidden and hasLimitedOffer stays false, so
            // Update does no timer work.
            LimitedOfferBtn.SetActiveRecursively(false);
            return;
        }

        // This keeps the earliest end time still to come among the packages that have a time
        // limit. Packages with limitTime 0 or below are ignored.
        for (int i = 0; i < packageDataList.Count; i++)
        {
            if (packageDataList[i].limitTime > 0)
            {
                hasLimitedOffer = true;
                DateTime firstStartGameTime = PlayerDataManager.GetFirstStartGameTime(packageDataList[i].limitTime);
                if (firstStartGameTime > DateTime.UtcNow && firstStartGameTime < offerEndTime)
                {
                    offerEndTime = firstStartGameTime;
                }
            }
        }
        // The limited-offer button shows while a timed offer lasts.
        LimitedOfferBtn.SetActiveRecursively(hasLimitedOffer);
    }

    private void InitSpecialWeapon()
    {
        bool needChangeSpecialOfferState = PlayerDataManager.NeedChangeSpecialOfferState();
        // The shop badge follows the stored flag each time the menu state is entered.
        ShopNewBadge.SetActiveRecursively(needChangeSpecialOfferState);
    }

    private void LateUpdate()
    {
        switch (cameraMoveState)
        {
            case 0:
                // Worked trace of the sweep: with a step of 0.01 per second, pathPosition goes
                // from 0.5 to 1 in 50 seconds and then flips to state 1. resumeMoveState flips
                // with it, so a drag returns in the current direction.
                pathPosition += cameraSpeed * pathSpeedFactor * Time.deltaTime;
                if (pathPosition >= 1f)
                {
                    pathPosition = 1f;
                    cameraMoveState = 1;
                    resumeMoveState = 1;
                }
                // Keeps the drag target on the camera so a drag does not jump to an old target.
                targetPathPosition = pathPosition;
                break;
            case 1:
                pathPosition -= cameraSpeed * pathSpeedFactor * Time.deltaTime;
                if (pathPosition <= 0f)
                {
                    pathPosition = 0f;
                    cameraMoveState = 0;
                    resumeMoveState = 0;
                }
                targetPathPosition = pathPosition;
                break;
            case 3:
                // Lerp with t = deltaTime * 10 closes about one sixth of the remaining gap per
                // frame at 60 fps, so the camera trails the finger smoothly.
                pathPosition = Mathf.Lerp(pathPosition, targetPathPosition, Time.deltaTime * 10f);
                break;
        }
        // Runs in every state, so the camera is placed from the path each frame even when it is
        // not moving.
        UpdateLookConstraints(pathPosition);
    }

    private void LoadWeapon()
    {
        var weaponTableData = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
        SingletonUnity<MenuUIManager>.Instance.CreateWeapon(weaponTableData, weaponPosition, weaponRotation, 1f);
    }

    protected override void OnDestroy()
    {
        if (SingletonUnity<MenuUIManager>.HasInstance)
        {
            MenuUIManager exitManager = SingletonUnity<MenuUIManager>.Instance;
            // Delegate.Remove matches on the same target and method, so a new delegate for
            // ExitState removes the one Awake added.
            exitManager.ExitState = (Action<MenuUIManager.UIState, int>)Delegate.Remove(exitManager.ExitState, new Action<MenuUIManager.UIState, int>(ExitState));
            MenuUIManager enterManager = SingletonUnity<MenuUIManager>.Instance;
            enterManager.EnterFourParmState = (Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>)Delegate.Remove(enterManager.EnterFourParmState, new Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1));
        }
    }

    private void showMoreGameTips()
    {
    }

    private bool ShowSevenDayBouns()
    {
        if (!SevenDayBonusChecked)
        {
            int sevenDayReward = PlayerDataManager.GetSevenDayReward();
            // The flag is set before the reward is inspected, so even a result of -1 or below ends
            // the automatic check for the session.
            SevenDayBonusChecked = true;
            // Returns true only when the bonus dialog opens.
            if (sevenDayReward > -1)
            {
                object[] dialogParams = new object[]
                {
                5,
                sevenDayReward
                };
                SingletonUnity<MenuUIManager>.Instance.OpenDialog(null, null, dialogParams);
                return true;
            }
            // Nothing to claim today: the offer that asks for a tip is shown instead, once.
            ShowSpecialOfferTips();
        }
        return false;
    }

    private void ShowSpecialOfferTips()
    {
        PackageData packageData = DataManager.GetTipsPackageData();
        if (packageData != null)
        {
            // Dialog 7 receives the package; when there is no tips package, nothing opens.
            SingletonUnity<MenuUIManager>.Instance.OpenDialog(null, null, 7, packageData);
        }
    }

    private void Start()
    {
        SingletonUnity<UITopMenu>.Instance.SetEnableOptions(true);
        // The curve is initialized before PathLength is read below.
        MenuCameraPath.InitCurve(false);
        // This divides by the path's PathLength, which must be non-zero. A zero value makes the
        // factor infinite or NaN.
        pathSpeedFactor = baseSpeed / MenuCameraPath.PathLength;
    }

    private void TouchEvent()
    {
        // Android reads touches; every other platform reads the left mouse button.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                Touch[] touches = Input.touches;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Touches for which UICamera.UseTouch returns true are skipped and never start
                    // or move a drag.
                    if (!UICamera.UseTouch(touches[i].fingerId))
                    {
                        // The first free touch starts the drag and its finger is tracked; other
                        // fingers are ignored until it ends.
                        if (activeFingerId == -1)
                        {
                            activeFingerId = touches[i].fingerId;
                            lastTouchPosition = touches[i].position;
                            cameraMoveState = 3;
                        }
                        else if (activeFingerId == touches[i].fingerId)
                        {
                            dragDelta = touches[i].position - lastTouchPosition;
                            lastTouchPosition = touches[i].position;
                            // Pixels divided by DPI give inches, scaled by 0.245. At 320 DPI a
                            // 160-pixel drag to the right is 0.5 inch and lowers the target by
                            // 0.1225. Dragging right moves toward path start.
                            targetPathPosition -= dragDelta.x / MyGlobalDefine.GetScreenDPI() * 2.45f * 0.1f;
                            targetPathPosition = Mathf.Clamp01(targetPathPosition);
                            if (touches[i].phase == TouchPhase.Canceled || touches[i].phase == TouchPhase.Ended)
                            {
                                activeFingerId = -1;
                                lastTouchPosition = Vector2.zero;
                                cameraMoveState = resumeMoveState;
                            }
                        }
                    }
                }
                return;
            }

            // With no touches, any drag ends and the sweep resumes; this repeats on every idle
            // frame and keeps cameraMoveState equal to resumeMoveState.
            activeFingerId = -1;
            lastTouchPosition = Vector2.zero;
            cameraMoveState = resumeMoveState;
            return;
        }
        if (Input.GetMouseButton(0))
        {
            // The first pressed frame only records the position and enters drag mode; later frames
            // move the target by the x change.
            if (lastTouchPosition == Vector2.zero)
            {
                lastTouchPosition = Input.mousePosition;
                cameraMoveState = 3;
            }
            else
            {
                dragDelta = new Vector2(Input.mousePosition.x, Input.mousePosition.z) - lastTouchPosition;
                lastTouchPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.z);
                targetPathPosition -= dragDelta.x / MyGlobalDefine.GetScreenDPI() * 2.45f * 0.1f;
                targetPathPosition = Mathf.Clamp01(targetPathPosition);
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Clearing to zero marks the drag as over, so the next press starts fresh.
            lastTouchPosition = Vector2.zero;
            cameraMoveState = resumeMoveState;
        }
    }

    private void Update()
    {
        TouchEvent();
        if (hasLimitedOffer)
        {
            TimeSpan timeSpan = TimeSpan.Zero;
            // While the earliest end is still ahead, the method returns early. Once it passes, the
            // end is reset and the packages are rescanned for the next end, or the button is
            // hidden.
            if (offerEndTime >= DateTime.UtcNow)
            {
                timeSpan = offerEndTime - DateTime.UtcNow;
                timeBuilder.Length = 0;
                return;
            }
            offerEndTime = DateTime.UtcNow.AddDays(1024.0);
            InitSpecialOffer();
        }
    }

    private void UpdateLookConstraints(float position)
    {
        // Without an assigned path the camera is left where it is.
        if (MenuCameraPath != null)
        {
            Vector3 cameraPosition = Vector3.zero;
            Quaternion cameraRotation = Quaternion.identity;
            MenuCameraPath.Evaluate(position, ref cameraPosition, ref cameraRotation);
            MenuCamera.transform.position = cameraPosition;
            MenuCamera.transform.rotation = cameraRotation;
        }
    }
}
