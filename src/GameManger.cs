/*
 * Coordinates the game's life cycle from one singleton. Awake sets up the data, player-data,
 * quest, text and import managers, then subscribes OnLevelEnd to Messager.LevelEnd. Every scene
 * change loads the Empty scene after NextSceneName and NeedState are set: SetLevel goes into a
 * level, and ExitGamein or SetNext go back to Main. While gameState is PLAYING, Update drives
 * LevelManager. A level end runs through OnLevelEnd to LevelInternalEnd, which picks the result
 * screen, records progress and may move on to the next region, while UnloadResources tears down
 * animals, the player and pools. A static Android object carries billing, notifications,
 * full-screen and feature views and event sending.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManger : SingletonDontDestoryUnity<GameManger>
{
    /// <summary>
    /// Event names and parameter keys for FlurrySend; EVENT_LEVEL is sent from LevelInternalEnd
    /// with level_fail or level_success and the mission mode as the value.
    /// </summary>
    public static string EVENT_LEVEL = "LevelEvents";

    public static bool bool_0 = false;

    public static string EVENT_WEAPONSTORE = "WeaponStoreEvents";

    public static string EVENT_WEAPONUPGRADE = "WeaponUpgradeEvents";

    public static string PARAM_UPGRADENOTIFY = "upgrade_notification_dialog_tips";

    public static string PARAM_UPGRADENOTIFYYES = "upgrade_notification_dialog_tips_yes";
    public static string PARAM_IMPORTCLICK = "jump_weapon_import_click";
    public static string PARAM_IMPORTOK = "jump_weapon_import_ok";

    public static string EVENT_ACHIEVEMENT = "AchievementEvent";

    public static string EVENT_LIMITTIMEOFFER = "LimitTimeOfferEvents";

    public static string EVENT_XP = "XPEvents";
    public static string EVENT_GAMEIN = "PropUseEvents";
    public static string PARAM_USEBATTERY = "battery_use";
    public static string PARAM_BUYBATTERY = "battery_buy";
    public static string PARAM_USEDRINK = "drink_use";
    public static string PARAM_BUYDRINK = "drink_buy";
    public static string PARAM_USESUMMONER = "summoner_use";
    public static string PARAM_BUYSUMMONER = "summoner_buy";

    public static string EVENT_USEENERGY = "EnergyEvents";
    public static string PARAM_ENERGYNOTIFY = "energy_notification_dialog_tips";
    public static string PARAM_ENERGYNOTIFYYES = "energy_notification_dialog_tips_yes";
    public static string PARAM_ENERGYEMPTY = "energy_empty_tips";
    public static string PARAM_BUYCOINS = "jump_energy_buy";
    public static string PARAM_OPENSHOP = "energy_buy_Click";

    public static string PARAM_USEDIAMOND = "energy_buy_ok";
    public static string EVENT_IAP = "IapEvents";
    public static string PARAM_DIAMONDDIRECT = "jump_diamond_direct";
    public static string PARAM_MONEYDIRECT = "jump_money_direct";
    public static string PARAM_DIAMONDWEAPON = "jump_diamond_weapon";
    public static string PARAM_DIAMONDUPGRADE = "jump_diamond_upgrade";
    public static string PARAM_MONEYWEAPON = "jump_money_weapon";
    public static string PARAM_MONEYUPGRADE = "jump_money_upgrade";
    public static string PARAM_IAPBUYOK = "iap_buy_ok";
    public static string PARAM_IAPBUYCLICK = "iap_buy_click";

    public static string EVENT_RATETIPS = "rate_tips";
    public static string EVENT_RATE = "rate_click";
    public static string EVENT_MOREGAME = "more_game_click";
    public static string NOTIFICATION_TITLE = "Wild Hunter";

    /// <summary>
    /// Only PLAYING makes Update tick LevelManager; StartLevel sets it, and level end, ExitGamein
    /// and SetGameStateNone set it back to NONE.
    /// </summary>
    private GameManger.GameState gameState = GameManger.GameState.NONE;

    private LevelManager levelManager;

    private Player player;

    private string nextSceneName;

    private int count = 0;

    /// <summary>
    /// Static counter for local notification ids. It starts at 0 in each process, and
    /// RegisterLocalNotification saves its final value so that a later Start can cancel ids 0 up to
    /// that value minus one.
    /// </summary>
    private static int notificationId = 0;

    /// <summary>
    /// Menu state to show after returning to Main; SetLevel, SetNext and ExitGamein assign it
    /// before changing scene.
    /// </summary>
    public MenuUIManager.UIState NeedState;

    public AnimationCurve CameraMotionCurve;

    public AnimationCurve BulletMotionCurve;

    public string ScenceName = string.Empty;

    /// <summary>
    /// Set by StartAttack to 2, 3 or 4.
    /// </summary>
    public int NumButton = 0;

    /// <summary>
    /// Every native call in this class first checks this field for null, so while it is null those
    /// calls do nothing, the long getters return -1 and the bool getters return false.
    /// </summary>
    public static AndroidJavaObject AndroidObject;

    public static AndroidJavaClass AndroidClass;

    public string NextSceneName
    {
        get
        {
            return this.nextSceneName;
        }
        set
        {
            this.nextSceneName = value;
        }
    }

    public LevelManager LevelManager
    {
        get
        {
            return this.levelManager;
        }
    }

    public Player CurrentPlayer
    {
        get
        {
            return this.player;
        }
    }

    public GameManger()
    {
    }

    /// <summary>
    /// Credits each reward in the package whose count is positive, so zero or negative counts are
    /// ignored. A non-empty weaponName is saved with state 1, and diamonds and coins go through
    /// AddConisTwo and AddCoinsOne.
    /// </summary>
    public void AddBuyPackage(PackageData packageData)
    {
        if (!string.IsNullOrEmpty(packageData.weaponName))
        {
            PlayerDataManager.SaveWeaponState(packageData.weaponName, (long)1);
        }
        if (packageData.drinkCount > 0)
        {
            PlayerDataManager.AddDrink(packageData.drinkCount);
        }
        if (packageData.batteryCount > 0)
        {
            PlayerDataManager.AddBattery(packageData.batteryCount);
        }
        if (packageData.summonerCount > 0)
        {
            PlayerDataManager.AddSummoner(packageData.summonerCount);
        }
        if (packageData.diamondCount > 0)
        {
            PlayerDataManager.AddConisTwo(packageData.diamondCount);
        }
        if (packageData.CoinCount > 0)
        {
            PlayerDataManager.AddCoinsOne(packageData.CoinCount);
        }
    }

    /// <summary>
    /// Looks up the package to credit by matching names against packageText and logs a warning when
    /// none matches.
    /// </summary>
    public void AddBuyPackage(string packageText)
    {
        List<PackageData> packageDataList = DataManager.GetPackageDataList();
        int count = packageDataList.Count;
        PackageData packageDatum = null;
        for (int i = 0; i < count; i++)
        {
            string packageName = packageDataList[i].packageName;
            // A package with no packageName is matched by its weaponName instead.
            if (packageName == null)
            {
                packageName = packageDataList[i].weaponName;
            }
            // Substring test in list order, so the first package whose name appears anywhere in
            // packageText wins, and later matches are ignored.
            if (packageText.Contains(packageName))
            {
                packageDatum = packageDataList[i];
                break;
            }
        }
        if (packageDatum != null)
        {
            this.AddBuyPackage(packageDatum);
        }
        else
        {
            Debug.LogWarning("No Package item!!!!");
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // The setup below runs only if an instance exists after base.Awake. The order puts the
        // data managers before PlayerDataManager and the quest, text and import readers that
        // follow.
        if (SingletonDontDestoryUnity<GameManger>.HasInstance)
        {
            Screen.sleepTimeout = 60;
            this.InitPlatform();
            Singleton<PerformanceManager>.Instance.Init();
            SingletonDontDestoryUnity<DataManager>.Instance.InitData();
            PlayerDataManager.Init();
            DailyQuestManager.Init();
            LocalizationText.InitText();
            Singleton<ImportUpdateManager>.Instance.Read();
            this.gameState = GameManger.GameState.NONE;
            this.levelManager = new LevelManager();
            // Pairs with the removal in OnDestroy; level results reach OnLevelEnd only through
            // this event.
            Messager.LevelEnd += new Action<LevelManager.LevelState>(this.OnLevelEnd);
        }
    }

    protected override void OnDestroy()
    {
        if (Messager.LevelEnd != null)
        {
            // A new delegate for the same instance and method compares equal to the one added in
            // Awake, so this removes that subscription.
            Messager.LevelEnd -= new Action<LevelManager.LevelState>(this.OnLevelEnd);
        }
        if (this.levelManager != null)
        {
            this.levelManager.OnDestroy();
        }
        base.OnDestroy();
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            // Regaining focus refreshes the player-data time record.
            PlayerDataManager.UpdateNoChangeTime();
        }
    }
    public void ClearNotification(int id)
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("CancelNotification", new object[] { id });
        }
    }

    public void CreateBilling()
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("internalStartBilling", new object[0]);
        }
    }

    /// <summary>
    /// Creates the Player object once; later calls keep the existing player and only make its
    /// weapon visible again.
    /// </summary>
    public void CreaterPlayer()
    {
        if (this.player == null)
        {
            this.player = (new GameObject("Player")).AddComponent<Player>();
            return;
        }
        this.player.SetWeaponVisual(true);
    }

    public void DirectToMarket()
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("internalDirectToMarket", new object[0]);
        }
    }

    public void DirectToMoreGame()
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("internalMoreGames", new object[0]);
        }
    }

    public void DisableFeatureView()
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("internalHideFeatureView", new object[0]);
        }
    }

    public void DisableFullScreenExit()
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("internalHideFullScreenSmall", new object[0]);
        }
    }

    public void EndCaseCamera()
    {
        SingletonUnity<PlayerCamera>.Instance.EndShowCase();
    }

    /// <summary>
    /// After a SUCCESS the current level data moves on to the next level before the menu loads, so
    /// the menu opens on the following mission. Resources are unloaded before the Empty scene
    /// loads.
    /// </summary>
    public void ExitGamein()
    {
        this.gameState = GameManger.GameState.NONE;
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        if (this.LevelManager.CurrentLeveState == LevelManager.LevelState.SUCCESS)
        {
            this.LevelManager.CurrentLevelData = this.LevelManager.GetNextLevelData(this.LevelManager.CurrentLevelData);
        }
        this.NeedState = MenuUIManager.UIState.ShowMissionState;
        this.UnloadResources();
        this.NextSceneName = "Main";
        Application.LoadLevel("Empty");
    }

    /// <summary>
    /// Same as ExitGamein() but with the caller's menu state in place of ShowMissionState.
    /// </summary>
    public void ExitGamein(MenuUIManager.UIState uiState)
    {
        this.gameState = GameManger.GameState.NONE;
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        if (this.LevelManager.CurrentLeveState == LevelManager.LevelState.SUCCESS)
        {
            this.LevelManager.CurrentLevelData = this.LevelManager.GetNextLevelData(this.LevelManager.CurrentLevelData);
        }
        this.NeedState = uiState;
        this.UnloadResources();
        this.NextSceneName = "Main";
        Application.LoadLevel("Empty");
    }

    public void FlurrySend(string eventName)
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("flurrySend", new object[] { eventName });
        }
    }

    public void FlurrySend(string eventName, string key, string value)
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("flurrySendMap", new object[] { eventName, key, value });
        }
    }

    /// <summary>
    /// Returns -1 when no Android object is set; GetServerTime follows the same rule.
    /// </summary>
    public long GetElapsedRealTime()
    {
        if (GameManger.AndroidObject != null)
        {
            return GameManger.AndroidObject.Call<long>("getElapsedRealTime", new object[0]);
        }
        return -1L;
    }

    public long GetServerTime()
    {
        if (GameManger.AndroidObject != null)
        {
            return GameManger.AndroidObject.Call<long>("getServerTime", new object[0]);
        }
        return -1L;
    }

    /// <summary>
    /// Both fields then hold the same AnimationCurve object, so a change made through one shows
    /// through the other.
    /// </summary>
    public void InitCureve()
    {
        this.CameraMotionCurve = this.BulletMotionCurve;
    }

    public void InitPlatform()
    {
    }

    public bool IsFullScreenSmallShowing()
    {
        if (PlayerDataManager.ReadAddFree() || GameManger.AndroidObject == null)
        {
            return false;
        }
        return GameManger.AndroidObject.Call<bool>("internalIsFullScreenSmallShowing", new object[0]);
    }

    public bool IsFulScreenSmallReady()
    {
        if (PlayerDataManager.ReadAddFree() || GameManger.AndroidObject == null)
        {
            return false;
        }
        return GameManger.AndroidObject.Call<bool>("internalIsFulScreenSmallReady", new object[0]);
    }

    /// <summary>
    /// Ends a level: stops the run music, picks the result screen, records progress and resets the
    /// camera. It runs directly from OnLevelEnd or one frame later through WaitShow.
    /// </summary>
    public void LevelInternalEnd(LevelManager.LevelState levelState)
    {
        // Once GetGameHelper exceeds 2, each level end increases CounterShootNum by one.
        if (PlayerDataManager.GetGameHelper() > 2)
        {
            PlayerDataManager.CounterShootNum++;
        }
        SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.BGM_ANIMAL_RUN1, 0.5f);
        SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.BGM_ANIMAL_RUN2, 0.5f);
        SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.BGM_DRIVE_HUNT, 0.5f);
        // Setting NONE stops Update from ticking LevelManager from here on.
        this.gameState = GameManger.GameState.NONE;
        // Result screens, progress and the player's LevelEnd are handled only when an in-game UI
        // manager exists.
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            if (levelState != LevelManager.LevelState.SUCCESS)
            {
                PlayerDataManager.AddGameFaiure();
                // Failing tutorial level 1, 2 or 3 shows the help-over screen, except on Low
                // performance, which falls through to the checks below.
                if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() != PerformanceManager.PerformanceLevel.Low && (this.LevelManager.CurrentLevelData.LevelName == PlayerDataManager.TUTORIAL_LEVEL_1 || this.LevelManager.CurrentLevelData.LevelName == PlayerDataManager.TUTORIAL_LEVEL_2 || this.LevelManager.CurrentLevelData.LevelName == PlayerDataManager.TUTORIAL_LEVEL_3))
                {
                    SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameHelpOverState);
                }
                else if (!(this.LevelManager.CurrentLevelData.goal == 1) && !(this.LevelManager.KillCount == 0) && !SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE))
                {
                    // Reached when goal is not 1, KillCount is not zero and the TRUCK_STATE helper
                    // is off; the pre-over screen is shown in place of game over.
                    SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_FAIL, 0.5f, 0f);
                    SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GamePreOverState);
                }
                else
                {
                    // Covers goal 1, zero kills or an active truck helper.
                    SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_FAIL, 0.5f, 0f);
                    SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameOverState);
                }
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_LEVEL, "level_fail", this.LevelManager.CurrentLevelData.missionMode.ToString());
            }
            else
            {
                SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameOverState);
                SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.CLAIM_INFO, 0.5f, 0f);
                // A success clears the failure record that AddGameFaiure builds on failed runs.
                PlayerDataManager.RemoveGameFaiure();
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_LEVEL, "level_success", this.LevelManager.CurrentLevelData.missionMode.ToString());
                // Random, Special and Challenge modes add daily-quest progress for Challenge and
                // Special only, then record the finish.
                if (this.LevelManager.CurrentLevelData.missionMode == LevelData.MissionMode.RandomMode || this.LevelManager.CurrentLevelData.missionMode == LevelData.MissionMode.SpecialMode || this.LevelManager.CurrentLevelData.missionMode == LevelData.MissionMode.ChallengeMode)
                {
                    if (this.LevelManager.CurrentLevelData.missionMode == LevelData.MissionMode.ChallengeMode)
                    {
                        DailyQuestManager.AddProgress(DailyQuestManager.DailyQuestType.DailyQuest_ChallengeMode);
                    }
                    else if (this.LevelManager.CurrentLevelData.missionMode == LevelData.MissionMode.SpecialMode)
                    {
                        DailyQuestManager.AddProgress(DailyQuestManager.DailyQuestType.DailyQuest_SpecialMode);
                    }
                    // On the lowest performance setting the region name joined with the mode name
                    // is stored; otherwise the region's random mission is refreshed.
                    if (PlayerDataManager.IsLowestPerformance)
                    {
                        PlayerDataManager.AddRegionLevelName(string.Concat(this.LevelManager.CurrentLevelData.RegionName, this.LevelManager.CurrentLevelData.missionMode));
                    }
                    else
                    {
                        this.LevelManager.UpdateRandomMission(PlayerDataManager.GetCurrentRegionName(), this.LevelManager.CurrentLevelData);
                    }
                }
                else if (this.LevelManager.CurrentLevelData.missionMode == LevelData.MissionMode.LevelMode)
                {
                    // The stored key is the region name followed by the enum name, for example a
                    // region named Plain gives PlainLevelMode.
                    PlayerDataManager.AddRegionLevelName(string.Concat(this.LevelManager.CurrentLevelData.RegionName, this.LevelManager.CurrentLevelData.missionMode));
                    Singleton<AchievementManager>.Instance.AddChievementRegionFinish(this.LevelManager.CurrentLevelData);
                    // When the region has no LevelMode mission left, the region after the current
                    // one becomes current. With regions A, B, C: current B gives index 1 then 2,
                    // so C; current C gives 3, which is not below 3, so nothing changes; a current
                    // region not in the list gives -1 then 0, so A.
                    if (SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.GetCurrentMissionByMode(this.LevelManager.CurrentLevelData.RegionName, LevelData.MissionMode.LevelMode) == null)
                    {
                        List<RegionData> regionDataList = DataManager.GetRegionDataList();
                        string currentRegionName = PlayerDataManager.GetCurrentRegionName();
                        int regionIndex = -1;
                        for (int i = 0; i < regionDataList.Count; i++)
                        {
                            if (regionDataList[i].RegionName == currentRegionName)
                            {
                                regionIndex = i;
                                break;
                            }
                        }
                        regionIndex++;
                        if (regionIndex < regionDataList.Count)
                        {
                            PlayerDataManager.SetCurrentRegionState(regionDataList[regionIndex].RegionName);
                        }
                    }
                }
            }
            // In the Low-performance path UnloadResources has already run and cleared the player,
            // so this call is skipped there.
            if (this.CurrentPlayer != null)
            {
                this.CurrentPlayer.LevelEnd();
            }
        }
        // Camera and view reset and removal of the special-level object happen whether or not a UI
        // manager exists.
        SingletonUnity<PlayerCamera>.Instance.Sway = 0f;
        SingletonUnity<PlayerCamera>.Instance.transform.parent = null;
        SingletonUnity<PlayerCamera>.Instance.SetCameraState(PlayerCamera.State.Play);
        SingletonUnity<ViewManager>.Instance.SetDefaultMode();
        if (SingletonUnity<SpecialLevelManager>.HasInstance)
        {
            UnityEngine.Object.Destroy(SingletonUnity<SpecialLevelManager>.Instance.gameObject);
        }
    }

    private void MemoryUseShow()
    {
    }
    /// <summary>
    /// Chooses the teardown order from the performance level.
    /// </summary>
    public void OnLevelEnd(LevelManager.LevelState levelState)
    {
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Low)
        {
            // On Low, resources are unloaded first and the result logic runs one frame later
            // through WaitShow.
            this.UnloadResources();
            base.StartCoroutine(this.WaitShow(levelState));
        }
        else
        {
            this.LevelInternalEnd(levelState);
            // Otherwise the result shows now and unloading follows after 2 seconds;
            // UnloadResources cancels this pending invoke, so an earlier direct call stops it from
            // running twice.
            base.Invoke("UnloadResources", 2f);
        }
    }

    /// <summary>
    /// Credits a purchase by its position in IapItemNames. Each matching entry is handled, and an
    /// id not in the list credits nothing.
    /// </summary>
    public void onPurcaseSuccess(string productId)
    {
        for (int i = 0; i < (int)PlayerDataManager.IapItemNames.Length; i++)
        {
            if (productId.Equals(PlayerDataManager.IapItemNames[i]))
            {
                // Ids containing neither money nor diamond are packages: an id with _499 maps to
                // Newbie Pack and any other to Legdary Hunter Pack.
                if (!productId.Contains("money") && !productId.Contains("diamond"))
                {
                    string str = string.Empty;
                    if (productId.Contains("_499"))
                    {
                        str = "Newbie Pack";
                    }
                    else
                    {
                        str = "Legdary Hunter Pack";
                    }
                    // Without a menu the package is credited here; with one, the menu's
                    // PackageBuyOk handles it.
                    if (!SingletonUnity<MenuUIManager>.HasInstance)
                    {
                        this.AddBuyPackage(str);
                    }
                    else
                    {
                        SingletonUnity<MenuUIManager>.Instance.PackageBuyOk(str);
                    }
                }
                else
                {
                    if (productId.Contains("money"))
                    {
                        // Coin amounts use the same index as the product list.
                        PlayerDataManager.AddCoinsOne(PlayerDataManager.BuyMoneyValue[i]);
                    }
                    else
                    {
                        // Diamond amounts are read six places lower, for example a match at i = 8
                        // reads BuyDiamondValue[2].
                        PlayerDataManager.AddConisTwo(PlayerDataManager.BuyDiamondValue[i - 6]);
                    }
                    // Only the coin and diamond path saves here; the package path leaves saving to
                    // its handler.
                    PlayerDataManager.Save();
                }
            }
        }
    }

    public void Purchase(int index)
    {
    }

    public void RegisterEnergyNotification()
    {
        // The energy-full time is scaled by 1000 into the same millisecond delay unit as the other
        // notifications. A result of zero or less registers nothing and leaves the id counter
        // unchanged.
        long energyFullTimes = PlayerDataManager.GetEnergyFullTimes() * 1000L;
        if (energyFullTimes > 0L)
        {
            this.SetNotification(GameManger.notificationId++, energyFullTimes, GameManger.NOTIFICATION_TITLE, LocalizationText.GetLocalizeTextByKey("HuntingPassFull"));
        }
    }

    public void RegisterImportTimeNotification()
    {
        ImportUpdateManager.UpdateWeaponInfo updateWeaponInfo;
        // The import manager returns the delay and fills updateWeaponInfo, which is not used
        // further here.
        long delay = Singleton<ImportUpdateManager>.Instance.AlramManagerRegister(out updateWeaponInfo) * 1000L;
        if (delay > 0L)
        {
            this.SetNotification(GameManger.notificationId++, delay, GameManger.NOTIFICATION_TITLE, LocalizationText.GetLocalizeTextByKey("GearUpgradeFinished"));
        }
    }

    /// <summary>
    /// Flag 0 enables the energy notification and flag 1 the import one. Return reminders are
    /// always set for 1, 3 and 7 days, and the saved id count lets the next Start cancel them all.
    /// </summary>
    public void RegisterLocalNotification()
    {
        if (PlayerDataManager.ReadNotification(0))
        {
            this.RegisterEnergyNotification();
        }
        if (PlayerDataManager.ReadNotification(1))
        {
            this.RegisterImportTimeNotification();
        }
        this.RegisterReturnGameNotification(1);
        this.RegisterReturnGameNotification(3);
        this.RegisterReturnGameNotification(7);
        PlayerDataManager.SaveRegisterLocalId(GameManger.notificationId);
    }

    /// <summary>
    /// Schedules a reminder for 13:00 local time, days after today.
    /// </summary>
    public void RegisterReturnGameNotification(int days)
    {
        DateTime now = DateTime.Now;
        now = now.AddDays(days);
        DateTime dateTime = new DateTime(now.Year, now.Month, now.Day, 13, 0, 0);
        TimeSpan timeLeft = dateTime - DateTime.Now;
        // Seconds are truncated before the scaling, so the delay is whole seconds in milliseconds.
        // For example, at 10:00 with days = 1 the target is 27 hours away, which is 97200 seconds,
        // giving 97,200,000.
        long delay = (long)timeLeft.TotalSeconds * 1000L;
        if (delay > 0L)
        {
            this.SetNotification(GameManger.notificationId++, delay, GameManger.NOTIFICATION_TITLE, LocalizationText.GetLocalizeTextByKey("ComeBack"));
        }
    }
    public void RemoveRegisterLocalNotification()
    {
        // Cancels ids 0 up to the saved count minus one, the range that RegisterLocalNotification
        // hands out from a counter starting at 0.
        int registerLocalId = PlayerDataManager.GetRegisterLocalId();
        for (int i = 0; i < registerLocalId; i++)
        {
            this.ClearNotification(i);
        }
    }

    public void SetGameStateNone()
    {
        this.gameState = GameManger.GameState.NONE;
    }

    /// <summary>
    /// Uses a 1.5 second delay before the scene change.
    /// </summary>
    public void SetLevel(LevelData levelData)
    {
        this.SetLevel(levelData, 1.5f);
    }

    public void SetLevel(LevelData levelData, float delay)
    {
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        this.NeedState = MenuUIManager.UIState.MainMenuState;
        this.LevelManager.CurrentLevelData = levelData;
        // Energy is spent as soon as the level is chosen, before any scene loads.
        PlayerDataManager.UsePlayerEnergy(levelData.energyCost, false);
        this.NextSceneName = this.LevelManager.CurrentLevelData.ScenceName;
        // Clears the last region name each time a level is set.
        PlayerDataManager.LastRegionName = string.Empty;
        // Without a menu the scene changes almost at once; with a menu, its events are disabled
        // for the wait.
        if (!SingletonUnity<MenuUIManager>.HasInstance)
        {
            delay = 0.001f;
        }
        else
        {
            SingletonUnity<MenuUIManager>.Instance.SetEventDisEnable();
        }
        base.StartCoroutine(this.StartNextScence(delay));
    }

    /// <summary>
    /// Unlike ExitGamein, this always moves on to the next level data and opens the weapon screen
    /// on return.
    /// </summary>
    public void SetNext()
    {
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        this.LevelManager.CurrentLevelData = this.LevelManager.GetNextLevelData(this.LevelManager.CurrentLevelData);
        this.NeedState = MenuUIManager.UIState.ShowWeaponState;
        this.NextSceneName = "Main";
        this.UnloadResources();
        Application.LoadLevel("Empty");
    }

    /// <summary>
    /// Delay is in milliseconds as built by the Register methods, and id is the value cancelled
    /// later by ClearNotification.
    /// </summary>
    public void SetNotification(int id, long delay, string title, string message)
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("SetNotification", new object[] { id, delay, title, message });
        }
    }
    /// <summary>
    /// Skipped when ReadAddFree is true.
    /// </summary>
    public void showFeatureView(int position)
    {
        if (PlayerDataManager.ReadAddFree() || GameManger.AndroidObject == null)
        {
            return;
        }
        GameManger.AndroidObject.Call("internalShowFeatureView", new object[] { position });
    }

    /// <summary>
    /// The fake loading view is hidden even when ReadAddFree is true; only the full-screen call
    /// depends on it. ShowGameInFullScreen makes the same full-screen call without hiding the
    /// loading view.
    /// </summary>
    public void ShowFullScreen()
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("internalHideFakeLoading", new object[0]);
        }
        if (!PlayerDataManager.ReadAddFree() && GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("interalShowFullScreen", new object[0]);
        }
    }

    public void ShowFullScreenExit()
    {
        if (!PlayerDataManager.ReadAddFree() && GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("interalShowFullScreenExit", new object[0]);
        }
    }

    public void ShowGameInFullScreen()
    {
        if (!PlayerDataManager.ReadAddFree() && GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("interalShowFullScreen", new object[0]);
        }
    }

    /// <summary>
    /// Clears notifications registered in an earlier session, using the id count saved by
    /// RegisterLocalNotification.
    /// </summary>
    private void Start()
    {
        this.RemoveRegisterLocalNotification();
    }

    public void StartAttack(Animal animal)
    {
        // The upper bound of the integer Random.Range is exclusive, so the value is 2, 3 or 4.
        this.NumButton = UnityEngine.Random.Range(2, 5);
        SingletonUnity<GameInUIManager>.Instance.AttackAnimal = animal;
        SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameAttackState);
    }

    /// <summary>
    /// Stopping the coroutine by name first keeps one WaitTimeGc pending, so repeated calls push
    /// the unload to 1 second after the last call.
    /// </summary>
    public void StartGc()
    {
        base.StopCoroutine("WaitTimeGc");
        base.StartCoroutine("WaitTimeGc");
    }

    /// <summary>
    /// The player must already exist, made by CreaterPlayer, because SetWeaponIn is called on it
    /// without a check. PLAYING is set after LevelManager.StartLevel so Update starts ticking a
    /// started level.
    /// </summary>
    public void StartLevel()
    {
        this.EndCaseCamera();
        SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GamePlayState);
        this.LevelManager.StartLevel();
        this.gameState = GameManger.GameState.PLAYING;
        this.player.SetWeaponIn();
    }

    private IEnumerator StartLoading()
    {
        yield return Application.LoadLevelAsync("Empty");
    }

    /// <summary>
    /// Waits the SetLevel delay, then loads the Empty scene.
    /// </summary>
    private IEnumerator StartNextScence(float delay)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel("Empty");
    }
    public void Toatast(string message)
    {
        if (GameManger.AndroidObject != null)
        {
            GameManger.AndroidObject.Call("internalShowTotal", new object[] { message });
        }
    }

    /// <summary>
    /// Tears down the current level's objects and then frees memory.
    /// </summary>
    public void UnloadResources()
    {
        // Cancels any delayed call queued by OnLevelEnd, so unloading does not run a second time.
        base.CancelInvoke("UnloadResources");
        List<Animal> animals = ListedUnity<Animal>.List;
        for (int i = 0; i < animals.Count; i++)
        {
            if (animals[i] != null)
            {
                UnityEngine.Object.Destroy(animals[i].gameObject);
            }
        }
        // The animal list is cleared after its objects are destroyed, so it holds no destroyed
        // entries.
        ListedUnity<Animal>.Clear();
        if (this.player != null)
        {
            // The player gets LevelEnd and loses its weapon before its object is destroyed. The
            // reference is then nulled so that CreaterPlayer builds a new player next time.
            this.player.LevelEnd();
            this.player.DestroyWeapon();
            UnityEngine.Object.Destroy(this.player.gameObject);
            this.player = null;
        }
        Singleton<AnimalFactroy>.Instance.Unload();
        Singleton<WeaponFactroy>.Instance.UnloadCurrentUse();
        if (SingletonUnity<PoolManager>.HasInstance)
        {
            SingletonUnity<PoolManager>.Instance.DestroyGameObject();
        }
        // Runs after the factories and pool let go of their objects, so their assets can be
        // unloaded.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    private void Update()
    {
        if (this.gameState == GameManger.GameState.PLAYING)
        {
            this.LevelManager.Update();
        }
    }

    public void UpdatePlatform()
    {
    }

    /// <summary>
    /// Waits one frame, which lets the Low-performance unload in OnLevelEnd complete before the
    /// result logic.
    /// </summary>
    private IEnumerator WaitShow(LevelManager.LevelState levelState)
    {
        yield return null;
        this.LevelInternalEnd(levelState);
    }

    public float WaitTime()
    {
        return 3f;
    }

    /// <summary>
    /// After a 1 second wait, frees assets no longer referenced.
    /// </summary>
    private IEnumerator WaitTimeGc()
    {
        yield return new WaitForSeconds(1f);
        Resources.UnloadUnusedAssets();
    }

    public enum GameState
    {
        NONE,
        PLAYING
    }
}
