/*
 * Drives the menu scene. Each UIState maps to one screen object, which SetScreen shows or hides.
 * SetState1 swaps screens and keeps a history list, and BackPreState walks that list backward. The
 * Escape key in Update goes through BackKey: it closes a top menu dialog, opens the exit dialog on
 * the main menu, or goes back one state. OpenDialog instantiates a dialog prefab and pushes its id
 * onto dialogStack, and InputEnabled stays false until RemoveDialog takes the id off again. The
 * class also holds the single 3D weapon model that the screens display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu scene state machine: one screen object per state, a history for the back button, the menu
/// dialogs (ids: 0/1 UiDialog, 2 ImportTimeOkDialog, 5 seven-day bonus, 6 exit, 7 offer tips,
/// 8 package bought, 9 level loading, 10 credits) and the 3D weapon model the screens show.
/// </summary>
public class MenuUIManager : SingletonUnity<MenuUIManager>
{
    /// <summary>
    /// MainMenuState is 0: UIShopMenu.ClickWeaponClassA passes it as weapon class 0. ShowMenuState
    /// and NoneState are other names of the main menu.
    /// </summary>
    public enum UIState
    {
        MainMenuState,
        ShowMenuState = MainMenuState,
        NoneState = MainMenuState,
        /// <summary>
        /// LoadingState is 1, because the two aliases above take 0; NONE ends up as 14.
        /// </summary>
        LoadingState,
        ShowMissionState,
        ShowWeaponState,
        ShopMenuState,
        ShopShowWeaponState,
        ShopWeaponUpgradeState,
        Show3DWeaponOneState,
        Show3DWeaponTwoState,
        SpecialOfferState,
        SpecialOfferWeaponState,
        SpecilaPackageInfoState,
        AchievementState,
        UnknowState,
        NONE
    }

    /// <summary>
    /// Receives the state being left and the int value of the state being entered; it is skipped
    /// when a 3D view is laid over a screen.
    /// </summary>
    public Action<UIState, int> ExitState;

    /// <summary>
    /// New state, the state it came from, and the two parameters given to SetState1.
    /// </summary>
    public Action<UIState, UIState, object, object> EnterFourParmState;

    public GameObject loadingScreen;
    public GameObject mainMenuScreen;
    public GameObject missionScreen;
    public GameObject weaponScreen;
    public GameObject shopScreen;
    public GameObject shopWeaponScreen;
    public GameObject upgradeScreen;
    public GameObject weapon3DScreen;
    public GameObject offersScreen;
    public GameObject packageInfoScreen;
    public GameObject achievementScreen;
    public UILabel toastLabel;
    public Transform WeaponCameraTransform;

    public string currentWeaponID;

    public LevelData SelectedLevel { get; set; }

    /// <summary>
    /// Starts as NONE so the first SetState1 counts as a change; NONE has no screen and never
    /// enters the history.
    /// </summary>
    private UIState currentState = UIState.NONE;
    /// <summary>
    /// The states that back returns to, with the last entry as the next target; a 3D view pushes
    /// the screen it covers.
    /// </summary>
    private List<UIState> history = new List<UIState>();
    /// <summary>
    /// Ids of open menu dialogs; the same id may appear more than once.
    /// </summary>
    private List<int> dialogStack = new List<int>();
    private float dialogClosedTime = -1f;
    private bool backEnabled = true;
    private bool eventEnabled = true;
    private GameObject weaponModel;

    public UIState CurrentState
    {
        get { return currentState; }
    }

    /// <summary>
    /// Input for the menu: no menu dialog open and the level not being loaded.
    /// </summary>
    public bool InputEnabled
    {
        get { return dialogStack.Count == 0 && eventEnabled; }
    }

    public GameObject weaponObject
    {
        get { return weaponModel; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Every screen starts hidden, so only the ones SetState1 activates are visible.
        foreach (UIState state in Enum.GetValues(typeof(UIState)))
        {
            SetScreen(state, false);
        }
    }

    private void Start()
    {
        SetState1(UIState.LoadingState);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackKey();
        }
        // Weapon parts bought in the upgrade screen arrive here once their delivery time is up.
        ImportUpdateManager.UpdateWeaponInfo info;
        // UpdateWaitTimeOk is only asked when the menu is idle: no dialog open, not loading and no
        // top menu dialog.
        if (InputEnabled && currentState != UIState.LoadingState && SingletonUnity<UITopMenu>.Instance.NoDialogOpen && Singleton<ImportUpdateManager>.Instance.UpdateWaitTimeOk(out info))
        {
            UIShopWeaponUpgradeMenu.Deliver(info);
            // Id 2 falls to the default case, so the ImportTimeOkDialog prefab's UiDialog receives
            // info.where as p[1].
            OpenDialog(null, null, 2, info.where);
        }
    }

    private void BackKey()
    {
        // No action while a menu dialog is open, back is disabled, or a dialog was removed this
        // frame.
        if (!InputEnabled || !backEnabled || Time.time == dialogClosedTime)
        {
            return;
        }
        UITopMenu topMenu = SingletonUnity<UITopMenu>.Instance;
        if (!topMenu.NoDialogOpen)
        {
            topMenu.CloseDialog();
        }
        else if (topMenu.LockLevel < 2)
        {
            if (currentState == UIState.MainMenuState)
            {
                OpenDialog(null, null, 6);
            }
            else
            {
                BackPreState();
            }
        }
    }

    public void SetState1(UIState state, object p1 = null, object p2 = null)
    {
        SetState1(state, currentState, p1, p2);
    }

    public void SetState1(UIState state, UIState from, object p1, object p2)
    {
        if (currentState == UIState.LoadingState && state == UIState.MainMenuState)
        {
            // The loading screen hands over to the screen the game asked for: the main menu at
            // start, the mission, weapon, upgrade or shop screen on the way back from a level.
            state = SingletonDontDestoryUnity<GameManger>.Instance.NeedState;
        }
        UIState old = currentState;
        // The 3D view lies over the shop screen without leaving it.
        bool cover = IsCover(state) && !IsCover(old);
        // Example: going from ShopShowWeaponState to Show3DWeaponOneState sets cover to true, so
        // no ExitState fires, the shop state is pushed, and both screens stay active.
        if (!cover && ExitState != null)
        {
            ExitState(old, (int)state);
        }
        if (state != old)
        {
            if (cover)
            {
                history.Add(old);
            }
            else
            {
                // Leaving a 3D view hides it and pops the covered state; going back to that state
                // triggers no second ExitState and shows its screen again.
                if (IsCover(old))
                {
                    SetScreen(old, false);
                    old = history[history.Count - 1];
                    history.RemoveAt(history.Count - 1);
                    if (state != old && ExitState != null)
                    {
                        ExitState(old, (int)state);
                    }
                }
                if (state != old)
                {
                    SetScreen(old, false);
                    // Example: with history [Main, ShopMenu, ShopShowWeapon] and a move from
                    // Upgrade to ShopMenu, at is 1 and history becomes [Main]; the screens after
                    // the target are dropped.
                    int at = history.IndexOf(state);
                    if (at >= 0)
                    {
                        history.RemoveRange(at, history.Count - at);
                    }
                    else if (old != UIState.LoadingState && old != UIState.NONE)
                    {
                        // Loading and NONE are never pushed, so back never leads to the loading
                        // screen.
                        history.Add(old);
                    }
                    // The main menu is the root, so its history is empty; any other state keeps at
                    // least Main to fall back to.
                    if (state == UIState.MainMenuState)
                    {
                        history.Clear();
                    }
                    else if (history.Count == 0)
                    {
                        history.Add(UIState.MainMenuState);
                    }
                }
            }
            SetScreen(state, true);
            currentState = state;
        }
        // Fires even when the state is unchanged, so listeners still get the new parameters.
        if (EnterFourParmState != null)
        {
            EnterFourParmState(state, from, p1, p2);
        }
    }

    public void BackPreState()
    {
        if (!backEnabled || !eventEnabled || currentState == UIState.MainMenuState || currentState == UIState.LoadingState)
        {
            return;
        }
        // An empty history falls back to the main menu.
        UIState back = history.Count > 0 ? history[history.Count - 1] : UIState.MainMenuState;
        object type = null;
        object index = null;
        // Going from the upgrade screen back to a weapon list passes the weapon type as p1 and the
        // weapon's list position as p2; IndexOf gives -1 when the weapon is not in the list.
        if (currentState == UIState.ShopWeaponUpgradeState && (back == UIState.ShopShowWeaponState || back == UIState.SpecialOfferWeaponState) && !string.IsNullOrEmpty(currentWeaponID))
        {
            // The shop list opens again on the item that was upgraded.
            WeaponData.WeaponType weaponType = DataManager.GetWeaponTableData(currentWeaponID).BaseData.weaponType;
            type = (int)weaponType;
            index = DataManager.GetWeaponNameList(weaponType).IndexOf(currentWeaponID);
        }
        SetState1(back, currentState, type, index);
    }

    private static bool IsCover(UIState state)
    {
        return state == UIState.Show3DWeaponOneState || state == UIState.Show3DWeaponTwoState;
    }

    private void SetScreen(UIState state, bool active)
    {
        // Unknow and NONE have no case and no screen. ShopShowWeapon and SpecialOfferWeapon share
        // one screen, so a switch between them hides it and then shows it again.
        GameObject screen = null;
        switch (state)
        {
            case UIState.LoadingState: screen = loadingScreen; break;
            case UIState.MainMenuState: screen = mainMenuScreen; break;
            case UIState.ShowMissionState: screen = missionScreen; break;
            case UIState.ShowWeaponState: screen = weaponScreen; break;
            case UIState.ShopMenuState: screen = shopScreen; break;
            case UIState.ShopShowWeaponState:
            case UIState.SpecialOfferWeaponState: screen = shopWeaponScreen; break;
            case UIState.ShopWeaponUpgradeState: screen = upgradeScreen; break;
            case UIState.Show3DWeaponOneState:
            case UIState.Show3DWeaponTwoState: screen = weapon3DScreen; break;
            case UIState.SpecialOfferState: screen = offersScreen; break;
            case UIState.SpecilaPackageInfoState: screen = packageInfoScreen; break;
            case UIState.AchievementState: screen = achievementScreen; break;
        }
        if (screen != null)
        {
            screen.SetActive(active);
        }
    }

    /// <summary>
    /// p[0] is the dialog id; 5 takes the seven-day index in p[1], 7 and 8 a PackageData, 2 the
    /// title text.
    /// </summary>
    public void OpenDialog(Action<object> yes, Action<object> no, params object[] p)
    {
        // p[0] must be a boxed int. Ids 0, 1, 9 and any id not named here use the UIDialog prefab
        // with UiDialog.InitDialog, which gets all of p.
        int id = (int)p[0];
        string prefab = id == 2 ? "ImportTimeOkDialog" : id == 5 ? "UISevenDayBouns" : id == 6 ? "UICloseDialog" : id == 7 ? "UISpecilaOfferTipsDialog" : id == 8 ? "UIBuyPackageOk" : id == 10 ? "UICreditsDialog" : "UIDialog";
        GameObject dialog = Instantiate(Resources.Load(prefab)) as GameObject;
        // Reparenting keeps the world scale, so the local scale is reset to one under the UI root.
        dialog.transform.parent = UIRoot.list[0].transform;
        dialog.transform.localScale = Vector3.one;
        // The id is pushed before the dialog is initialised, so menu input is blocked from this
        // point until RemoveDialog(id) is called.
        dialogStack.Add(id);
        switch (id)
        {
            case 5:
                dialog.GetComponent<UISevenDayBouns>().InitDialog((int)p[1]);
                break;
            case 6:
                SingletonDontDestoryUnity<GameManger>.Instance.ShowFullScreenExit();
                break;
            case 7:
                dialog.GetComponent<UISpecilaOfferTipsDialog>().SetPackageData((PackageData)p[1]);
                break;
            case 8:
                dialog.GetComponent<UIBuyPackageOk>().InitPackInfo((PackageData)p[1]);
                break;
            case 10:
                break;
            default:
                dialog.GetComponent<UiDialog>().InitDialog(yes, no, p);
                break;
        }
    }

    /// <summary>
    /// For dialogs opened elsewhere that must also block menu input; each call needs a matching
    /// RemoveDialog with the same id.
    /// </summary>
    public void AddDialog(int id)
    {
        dialogStack.Add(id);
    }

    public void RemoveDialog(int id)
    {
        // Removes only the first matching id, so an id added twice needs two calls.
        dialogStack.Remove(id);
        // The back key that closed a dialog does not act again on the menu in the same frame.
        dialogClosedTime = Time.time;
    }

    public void Toast(string text, float duration)
    {
        toastLabel.text = text;
        toastLabel.gameObject.SetActive(true);
        // A new toast cancels the hide timer of an earlier one, so it stays up for its own full
        // duration.
        CancelInvoke("HideToast");
        Invoke("HideToast", duration);
    }

    private void HideToast()
    {
        toastLabel.gameObject.SetActive(false);
    }

    public void SetBackButtonEnable(bool enable)
    {
        backEnabled = enable;
    }

    /// <summary>
    /// The level is being loaded: the menu takes no more input.
    /// </summary>
    public void SetEventDisEnable()
    {
        eventEnabled = false;
        if (UICamera.current != null)
        {
            // A mask of 0 stops UICamera from sending events to any layer. Nothing in this class
            // sets eventEnabled back to true.
            UICamera.current.eventReceiverMask = 0;
        }
    }

    /// <summary>
    /// A package was paid for: its contents are granted, it is marked bought and the screens show it.
    /// </summary>
    public void PackageBuyOk(string name)
    {
        // Picks the first package, in list order, whose package name appears inside name;
        // weaponName stands in when packageName is empty, and packages with neither never match.
        PackageData package = DataManager.GetPackageDataList().Find(delegate(PackageData data)
        {
            string packageName = string.IsNullOrEmpty(data.packageName) ? data.weaponName : data.packageName;
            return !string.IsNullOrEmpty(packageName) && name.Contains(packageName);
        });
        if (package == null)
        {
            Debug.LogWarning("No Package item!!!!");
            return;
        }
        // The package is granted, flagged and saved before the screens update and the confirmation
        // dialog 8 opens.
        SingletonDontDestoryUnity<GameManger>.Instance.AddBuyPackage(package);
        package.isHaveBuy = true;
        PlayerDataManager.Save();
        // GetComponentInChildren finds nothing when the info screen is inactive; in that case only
        // the dialog shows.
        UIPackageInfo packageInfo = packageInfoScreen != null ? packageInfoScreen.GetComponentInChildren<UIPackageInfo>() : null;
        if (packageInfo != null)
        {
            packageInfo.UpdatePackInfo(package);
        }
        OpenDialog(null, null, 8, package);
    }

    public void CreateWeapon(WeaponTableData weaponTable, Vector3 position, Vector3 eulerAngles, float scale)
    {
        // At most one model exists at a time. currentWeaponID is set even when the prefab fails to
        // load and no model is made.
        DestroyWeapon();
        currentWeaponID = weaponTable.BaseData.tableName;
        GameObject prefab = SingletonDontDestoryUnity<AssetManager>.Instance.LoadAsset(weaponTable.CurrentData.weaponName) as GameObject;
        if (prefab == null)
        {
            return;
        }
        weaponModel = Instantiate(prefab) as GameObject;
        weaponModel.transform.position = position;
        weaponModel.transform.eulerAngles = eulerAngles;
        weaponModel.transform.localScale = Vector3.one * scale;
        // The menus pick the model with ray casts on layer 13.
        foreach (Transform part in weaponModel.GetComponentsInChildren<Transform>(true))
        {
            part.gameObject.layer = 13;
        }
    }

    public void ShopCreateWeapon(WeaponTableData weaponTable, Vector3 position, Vector3 eulerAngles, float scale)
    {
        CreateWeapon(weaponTable, position, eulerAngles, scale);
    }

    public void DestroyWeapon()
    {
        if (weaponModel != null)
        {
            Destroy(weaponModel);
            // Cleared so that weaponObject returns null and later calls do nothing.
            weaponModel = null;
        }
    }
}
