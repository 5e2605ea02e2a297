using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManger : SingletonDontDestoryUnity<GameManger>
{
    public static string string_0 = "LevelEvents";

    public static bool bool_0 = false;

    public static string string_1 = "WeaponStoreEvents";

    public static string string_2 = "WeaponUpgradeEvents";

    public static string string_3 = "upgrade_notification_dialog_tips";

    public static string string_4 = "upgrade_notification_dialog_tips_yes";
    public static string string_5 = "jump_weapon_import_click";
    public static string string_6 = "jump_weapon_import_ok";

    public static string string_7 = "AchievementEvent";

    public static string string_8 = "LimitTimeOfferEvents";

    public static string string_9 = "XPEvents";
    public static string string_10 = "PropUseEvents";
    public static string string_11 = "battery_use";
    public static string string_12 = "battery_buy";
    public static string string_13 = "drink_use";
    public static string string_14 = "drink_buy";
    public static string string_15 = "summoner_use";
    public static string string_16 = "summoner_buy";

    public static string string_17 = "EnergyEvents";
    public static string string_18 = "energy_notification_dialog_tips";
    public static string string_19 = "energy_notification_dialog_tips_yes";
    public static string string_20 = "energy_empty_tips";
    public static string string_21 = "jump_energy_buy";
    public static string string_22 = "energy_buy_Click";

    public static string string_23 = "energy_buy_ok";
    public static string string_24 = "IapEvents";
    public static string string_25 = "jump_diamond_direct";
    public static string string_26 = "jump_money_direct";
    public static string string_27 = "jump_diamond_weapon";
    public static string string_28 = "jump_diamond_upgrade";
    public static string string_29 = "jump_money_weapon";
    public static string string_30 = "jump_money_upgrade";
    public static string string_31 = "iap_buy_ok";
    public static string string_32 = "iap_buy_click";

    public static string string_33 = "rate_tips";
    public static string string_34 = "rate_click";
    public static string string_35 = "more_game_click";
    public static string string_36 = "Wild Hunter";

    private GameManger.GameState gameState = GameManger.GameState.NONE;

    private LevelManager levelManager;

    private Player player;

    private string nextSceneName;

    private int count = (int)0;

    private static int notificationId = (int)0;

    public MenuUIManager.UIState NeedState;

    public AnimationCurve CameraMotionCurve;

    public AnimationCurve BulletMotionCurve;

    public string ScenceName = string.Empty;

    public int NumButton = (int)0;

    public static AndroidJavaObject androidJavaObject_0;

    public static AndroidJavaClass androidJavaClass_0;

    public string String_0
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

    public LevelManager LevelManager_0
    {
        get
        {
            return this.levelManager;
        }
    }

    public Player Player_0
    {
        get
        {
            return this.player;
        }
    }

    public GameManger()
    {
    }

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

    public void AddBuyPackage(string packageText)
    {
        List<PackageData> packageDataList = DataManager.GetPackageDataList();
        int count = packageDataList.Count;
        PackageData packageDatum = null;
        for (int i = 0; i < count; i++)
        {
            string packageName = packageDataList[i].packageName;
            if (packageName == null)
            {
                packageName = packageDataList[i].weaponName;
            }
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
            Messager.action_5 += new Action<LevelManager.LevelState>(this.OnLevelEnd);
        }
    }

    protected override void OnDestroy()
    {
        if (Messager.action_5 != null)
        {
            Messager.action_5 -= new Action<LevelManager.LevelState>(this.OnLevelEnd);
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
            PlayerDataManager.UpdateNoChangeTime();
        }
    }
    public void ClearNotification(int id)
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            object[] objArray = new object[] { id };
            GameManger.androidJavaObject_0.Call("CancelNotification", objArray);
        }
    }

    public void CreateBilling()
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("internalStartBilling", new object[0]);
        }
    }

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
        if (GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("internalDirectToMarket", new object[0]);
        }
    }

    public void DirectToMoreGame()
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("internalMoreGames", new object[0]);
        }
    }

    public void DisableFeatureView()
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("internalHideFeatureView", new object[0]);
        }
    }

    public void DisableFullScreenExit()
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("internalHideFullScreenSmall", new object[0]);
        }
    }

    public void EndCaseCamera()
    {
        SingletonUnity<PlayerCamera>.Instance.EndShowCase();
    }

    public void ExitGamein()
    {
        this.gameState = GameManger.GameState.NONE;
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        if (this.LevelManager_0.CurrentLeveState == LevelManager.LevelState.SUCCESS)
        {
            this.LevelManager_0.LevelData_0 = this.LevelManager_0.GetNextLevelData(this.LevelManager_0.LevelData_0);
        }
        this.NeedState = MenuUIManager.UIState.ShowMissionState;
        this.UnloadResources();
        this.String_0 = "Main";
        Application.LoadLevel("Empty");
    }

    public void ExitGamein(MenuUIManager.UIState uiState)
    {
        this.gameState = GameManger.GameState.NONE;
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        if (this.LevelManager_0.CurrentLeveState == LevelManager.LevelState.SUCCESS)
        {
            this.LevelManager_0.LevelData_0 = this.LevelManager_0.GetNextLevelData(this.LevelManager_0.LevelData_0);
        }
        this.NeedState = uiState;
        this.UnloadResources();
        this.String_0 = "Main";
        Application.LoadLevel("Empty");
    }

    public void FlurrySend(string eventName)
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            object[] objArray = new object[] { eventName };
            GameManger.androidJavaObject_0.Call("flurrySend", objArray);
        }
    }

    public void FlurrySend(string eventName, string key, string value)
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            object[] objArray = new object[] { eventName, key, value };
            GameManger.androidJavaObject_0.Call("flurrySendMap", objArray);
        }
    }

    public long GetElapsedRealTime()
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            return GameManger.androidJavaObject_0.Call<long>("getElapsedRealTime", new object[0]);
        }
        return (long)-1;
    }

    public long GetServerTime()
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            return GameManger.androidJavaObject_0.Call<long>("getServerTime", new object[0]);
        }
        return (long)-1;
    }

    public void InitCureve()
    {
        this.CameraMotionCurve = this.BulletMotionCurve;
    }

    public void InitPlatform()
    {
    }

    public bool IsFullScreenSmallShowing()
    {
        if (PlayerDataManager.ReadAddFree() || GameManger.androidJavaObject_0 == null)
        {
            return false;
        }
        return GameManger.androidJavaObject_0.Call<bool>("internalIsFullScreenSmallShowing", new object[0]);
    }

    public bool IsFulScreenSmallReady()
    {
        if (PlayerDataManager.ReadAddFree() || GameManger.androidJavaObject_0 == null)
        {
            return false;
        }
        return GameManger.androidJavaObject_0.Call<bool>("internalIsFulScreenSmallReady", new object[0]);
    }

    public void LevelInternalEnd(LevelManager.LevelState levelState)
    {
        if (PlayerDataManager.GetGameHelper() > 2)
        {
            PlayerDataManager.int_16++;
        }
        SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.string_15, 0.5f);
        SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.string_16, 0.5f);
        SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.string_14, 0.5f);
        this.gameState = GameManger.GameState.NONE;
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            if (levelState != LevelManager.LevelState.SUCCESS)
            {
                PlayerDataManager.AddGameFaiure();
                if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() != PerformanceManager.PerformanceLevel.Low && (this.LevelManager_0.LevelData_0.LevelName == PlayerDataManager.string_43 || this.LevelManager_0.LevelData_0.LevelName == PlayerDataManager.string_44 || this.LevelManager_0.LevelData_0.LevelName == PlayerDataManager.string_45))
                {
                    SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameHelpOverState);
                }
                else if (!(this.LevelManager_0.LevelData_0.goal == 1) && !(this.LevelManager_0.Int32_0 == 0) && !SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE))
                {
                    SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.string_2, 0.5f, 0f);
                    SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GamePreOverState);
                }
                else
                {
                    SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.string_2, 0.5f, 0f);
                    SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameOverState);
                }
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.string_0, "level_fail", this.LevelManager_0.LevelData_0.missionMode.ToString());
            }
            else
            {
                SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameOverState);
                SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.string_1, 0.5f, 0f);
                PlayerDataManager.RemoveGameFaiure();
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.string_0, "level_success", this.LevelManager_0.LevelData_0.missionMode.ToString());
                if (this.LevelManager_0.LevelData_0.missionMode == LevelData.MissionMode.RandomMode || this.LevelManager_0.LevelData_0.missionMode == LevelData.MissionMode.SpecialMode || this.LevelManager_0.LevelData_0.missionMode == LevelData.MissionMode.ChallengeMode)
                {
                    if (this.LevelManager_0.LevelData_0.missionMode == LevelData.MissionMode.ChallengeMode)
                    {
                        DailyQuestManager.AddProgress(DailyQuestManager.DailyQuestType.DailyQuest_ChallengeMode);
                    }
                    else if (this.LevelManager_0.LevelData_0.missionMode == LevelData.MissionMode.SpecialMode)
                    {
                        DailyQuestManager.AddProgress(DailyQuestManager.DailyQuestType.DailyQuest_SpecialMode);
                    }
                    if (PlayerDataManager.bool_6)
                    {
                        PlayerDataManager.AddRegionLevelName(string.Concat(this.LevelManager_0.LevelData_0.RegionName, this.LevelManager_0.LevelData_0.missionMode));
                    }
                    else
                    {
                        this.LevelManager_0.UpdateRandomMission(PlayerDataManager.GetCurrentRegionName(), this.LevelManager_0.LevelData_0);
                    }
                }
                else if (this.LevelManager_0.LevelData_0.missionMode == LevelData.MissionMode.LevelMode)
                {
                    PlayerDataManager.AddRegionLevelName(string.Concat(this.LevelManager_0.LevelData_0.RegionName, this.LevelManager_0.LevelData_0.missionMode));
                    Singleton<AchievementManager>.Instance.AddChievementRegionFinish(this.LevelManager_0.LevelData_0);
                    if (SingletonDontDestoryUnity<GameManger>.Instance.LevelManager_0.GetCurrentMissionByMode(this.LevelManager_0.LevelData_0.RegionName, LevelData.MissionMode.LevelMode) == null)
                    {
                        List<RegionData> regionDataList = DataManager.GetRegionDataList();
                        string currentRegionName = PlayerDataManager.GetCurrentRegionName();
                        int num = -1;
                        for (int i = 0; i < regionDataList.Count; i++)
                        {
                            if (regionDataList[i].RegionName == currentRegionName)
                            {
                                num = i;
                                break;
                            }
                        }
                        num++;
                        if (num < regionDataList.Count)
                        {
                            PlayerDataManager.SetCurrentRegionState(regionDataList[num].RegionName);
                        }
                    }
                }
            }
            if (this.Player_0 != null)
            {
                this.Player_0.LevelEnd();
            }
        }
        SingletonUnity<PlayerCamera>.Instance.Single_5 = 0f;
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
    public void OnLevelEnd(LevelManager.LevelState levelState)
    {
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Low)
        {
            this.UnloadResources();
            base.StartCoroutine(this.WaitShow(levelState));
        }
        else
        {
            this.LevelInternalEnd(levelState);
            base.Invoke("UnloadResources", 2f);
        }
    }

    public void onPurcaseSuccess(string productId)
    {
        for (int i = 0; i < (int)PlayerDataManager.IapItemNames.Length; i++)
        {
            if (productId.Equals(PlayerDataManager.IapItemNames[i]))
            {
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
                        PlayerDataManager.AddCoinsOne(PlayerDataManager.BuyMoneyValue[i]);
                    }
                    else
                    {
                        PlayerDataManager.AddConisTwo(PlayerDataManager.BuyDiamondValue[i - 6]);
                    }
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
        long energyFullTimes = PlayerDataManager.GetEnergyFullTimes() * (long)1000;
        if (energyFullTimes > (long)0)
        {
            this.SetNotification(GameManger.notificationId++, energyFullTimes, GameManger.string_36, LocalizationText.GetLocalizeTextByKey("HuntingPassFull"));
        }
    }

    public void RegisterImportTimeNotification()
    {
        ImportUpdateManager.UpdateWeaponInfo updateWeaponInfo;
        long num = Singleton<ImportUpdateManager>.Instance.AlramManagerRegister(out updateWeaponInfo) * (long)1000;
        if (num > (long)0)
        {
            this.SetNotification(GameManger.notificationId++, num, GameManger.string_36, LocalizationText.GetLocalizeTextByKey("GearUpgradeFinished"));
        }
    }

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

    public void RegisterReturnGameNotification(int days)
    {
        DateTime now = DateTime.Now;
        now = now.AddDays((double)days);
        DateTime dateTime = new DateTime(now.Year, now.Month, now.Day, 13, 0, 0);
        TimeSpan nowTime = dateTime - DateTime.Now;
        long totalSeconds = (long)nowTime.TotalSeconds * (long)1000;
        if (totalSeconds > (long)0)
        {
            this.SetNotification(GameManger.notificationId++, totalSeconds, GameManger.string_36, LocalizationText.GetLocalizeTextByKey("ComeBack"));
        }
    }
    public void RemoveRegisterLocalNotification()
    {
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

    public void SetLevel(LevelData levelData)
    {
        this.SetLevel(levelData, 1.5f);
    }

    public void SetLevel(LevelData levelData, float delay)
    {
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        this.NeedState = MenuUIManager.UIState.MainMenuState;
        this.LevelManager_0.LevelData_0 = levelData;
        PlayerDataManager.UsePlayerEnergy(levelData.energyCost, false);
        this.String_0 = this.LevelManager_0.LevelData_0.ScenceName;
        PlayerDataManager.string_40 = string.Empty;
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

    public void SetNext()
    {
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        this.LevelManager_0.LevelData_0 = this.LevelManager_0.GetNextLevelData(this.LevelManager_0.LevelData_0);
        this.NeedState = MenuUIManager.UIState.ShowWeaponState;
        this.String_0 = "Main";
        this.UnloadResources();
        Application.LoadLevel("Empty");
    }

    public void SetNotification(int id, long delay, string title, string message)
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            object[] objArray = new object[] { id, delay, title, message };
            GameManger.androidJavaObject_0.Call("SetNotification", objArray);
        }
    }
    public void showFeatureView(int position)
    {
        if (PlayerDataManager.ReadAddFree() || GameManger.androidJavaObject_0 == null)
        {
            return;
        }
        object[] objArray = new object[] { position };
        GameManger.androidJavaObject_0.Call("internalShowFeatureView", objArray);
    }

    public void ShowFullScreen()
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("internalHideFakeLoading", new object[0]);
        }
        if (!PlayerDataManager.ReadAddFree() && GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("interalShowFullScreen", new object[0]);
        }
    }

    public void ShowFullScreenExit()
    {
        if (!PlayerDataManager.ReadAddFree() && GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("interalShowFullScreenExit", new object[0]);
        }
    }

    public void ShowGameInFullScreen()
    {
        if (!PlayerDataManager.ReadAddFree() && GameManger.androidJavaObject_0 != null)
        {
            GameManger.androidJavaObject_0.Call("interalShowFullScreen", new object[0]);
        }
    }

    private void Start()
    {
        this.RemoveRegisterLocalNotification();
    }

    public void StartAttack(Animal animal)
    {
        this.NumButton = UnityEngine.Random.Range(2, 5);
        SingletonUnity<GameInUIManager>.Instance.animal_0 = animal;
        SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameAttackState);
    }

    public void StartGc()
    {
        base.StopCoroutine("WaitTimeGc");
        base.StartCoroutine("WaitTimeGc");
    }

    public void StartLevel()
    {
        this.EndCaseCamera();
        SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GamePlayState);
        this.LevelManager_0.StartLevel();
        this.gameState = GameManger.GameState.PLAYING;
        this.player.SetWeaponIn();
    }

    private IEnumerator StartLoading()
    {
        yield return (object)Application.LoadLevelAsync("Empty");
    }

    private IEnumerator StartNextScence(float delay)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel("Empty");
    }
    public void Toatast(string message)
    {
        if (GameManger.androidJavaObject_0 != null)
        {
            object[] objArray = new object[] { message };
            GameManger.androidJavaObject_0.Call("internalShowTotal", objArray);
        }
    }

    public void UnloadResources()
    {
        base.CancelInvoke("UnloadResources");
        List<Animal> list_ = ListedUnity<Animal>.List;
        for (int i = 0; i < list_.Count; i++)
        {
            if (list_[i] != null)
            {
                UnityEngine.Object.Destroy(list_[i].gameObject);
            }
        }
        ListedUnity<Animal>.Clear();
        if (this.player != null)
        {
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
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    private void Update()
    {
        if (this.gameState == GameManger.GameState.PLAYING)
        {
            this.LevelManager_0.Update();
        }
    }

    public void UpdatePlatform()
    {
    }

    private IEnumerator WaitShow(LevelManager.LevelState levelState)
    {
        yield return null;
        this.LevelInternalEnd(levelState);
    }

    public float WaitTime()
    {
        return 3f;
    }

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
