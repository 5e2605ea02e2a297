using System.Collections;
using UnityEngine;

/// <summary>
/// Tutorial driver: shows each step in the HelpDialog, points the hand at the step's button and
/// lifts that button's panel above the dialog's background. The screens ask for the steps and
/// move them on as the player does what they ask; the talk steps that ask for no button move on
/// here when the screen is tapped.
/// </summary>
public class GameHelperManager : SingletonUnity<GameHelperManager>
{
    /// <summary>
    /// The three tutorial stages in order; PlayerDataManager.GetGameHelper() counts those done.
    /// </summary>
    public enum HelpState
    {
        TRUCK_STATE,
        SHOT_STATE,
        THERMAL_STATE
    }

    public enum HELPINDEXSTATE
    {
        TRUCK_START_SHOW_STATE,
        TRUCK_SHOW_CASE_STATE,
        TRUCK_LOOK_TURN_STATE,
        TRUCK_SHOT_STATE,
        TRUCK_SHOT_NEXT_STATE,
        TRUCK_SHOT_WON_STATE,
        TRUCK_SHOT_FAIL_STATE,
        SHOT_STATE_CLICK_STATE,
        SHOT_STATE_RETURN_MAIN_HUNTING_MENU_STATE,
        SHOT_STATE_GO_WEAPON_STORE_STATE,
        SHOT_STATE_SELECT_TYPE_STATE,
        SHOT_STATE_BUY_WEAPON_STATE,
        SHOT_STATE_EQUIP_WEAPON_STATE,
        SHOT_STATE_EQUIP_WEAPON_RETURN_STATE,
        SHOT_STATE_EQUIP_WEAPON_RETURN_2_STATE,
        SHOT_STATE_EQUIP_WEAPON_GO_HUNTING_STATE,
        SHOT_STATE_SELECT_MISSSION_STATE,
        SHOT_STATE_OPEN_SIGHT_STATE,
        SHOT_STATE_SHOT_STATE,
        CHANGE_MISSION_TIPS_STATE,
        THERMAL_STATE_GIVE_TIPS,
        THERMAL_STATE_CLICK_THERMAL,
        THERMAL_STATE_SHOT_STATE,
        THERMAL_STATE_GO_WEAPON_STATE,
        THERMAL_STATE_GO_TVG_STATE,
        STUN_GRENADE_STATE,
        BATTERY_USE_TIPS,
        ATTACK_HELP_TIPS,
        UPGRADE_HELP_TIPS_ONE,
        UPGRADE_HELP_TIPS_TWO
    }

    public HelpDialog helpDialog;

    public GameObject hand;

    /// <summary>
    /// The step shown last, as an int; -1 before the first.
    /// </summary>
    public int mType = -1;

    private GameObject target;

    private float shownTime;

    private bool attackClosed;

    private void Start()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            SingletonUnity<GameInUIManager>.Instance.EnterState += OnGameState;
        }
        if (SingletonUnity<MenuUIManager>.HasInstance)
        {
            SingletonUnity<MenuUIManager>.Instance.ExitState += OnMenuExit;
        }
    }

    protected override void OnDestroy()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            SingletonUnity<GameInUIManager>.Instance.EnterState -= OnGameState;
        }
        if (SingletonUnity<MenuUIManager>.HasInstance)
        {
            SingletonUnity<MenuUIManager>.Instance.ExitState -= OnMenuExit;
        }
        base.OnDestroy();
    }

    public bool GetHelperState(HelpState state)
    {
        return PlayerDataManager.GetGameHelper() == (int)state;
    }

    public bool IsHelpIndexState(HELPINDEXSTATE state)
    {
        return mType == (int)state;
    }

    public void ShowHelpState(HELPINDEXSTATE state)
    {
        ShowHelpState(state, 0f, 1f, true);
    }

    public void ShowHelpState(HELPINDEXSTATE state, bool needTween)
    {
        ShowHelpState(state, 0f, 1f, needTween);
    }

    /// <summary>
    /// Shows the step after delay seconds; a background alpha of 0 leaves the screen undimmed.
    /// </summary>
    public void ShowHelpState(HELPINDEXSTATE state, float delay, float backgroundAlpha, bool needTween)
    {
        mType = (int)state;
        shownTime = Time.time;
        GameObject pointAt = target;
        target = null;
        StopAllCoroutines();
        if (delay > 0f)
        {
            StartCoroutine(ShowLater(state, pointAt, delay, backgroundAlpha > 0f, needTween));
        }
        else
        {
            Show(state, pointAt, backgroundAlpha > 0f, needTween);
        }
    }

    private IEnumerator ShowLater(HELPINDEXSTATE state, GameObject pointAt, float delay, bool showBg, bool needTween)
    {
        yield return new WaitForSeconds(delay);
        Show(state, pointAt, showBg, needTween);
    }

    private void Show(HELPINDEXSTATE state, GameObject pointAt, bool showBg, bool needTween)
    {
        helpDialog.InitDialog(state, needTween, showBg);
        SetHandEnable(pointAt != null);
        if (pointAt != null)
        {
            hand.transform.position = pointAt.transform.position;
        }
    }

    /// <summary>
    /// Draws go above the tutorial background (a panel of this depth) and makes it the next step's
    /// hand target.
    /// </summary>
    public void AddPanel(GameObject go, int depth)
    {
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel == null)
        {
            panel = go.AddComponent<UIPanel>();
        }
        panel.depth = depth;
        target = go;
    }

    public void RemovePanel(GameObject go, int depth)
    {
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = depth;
        }
    }

    public void SetTargetObject(GameObject go)
    {
        target = go;
    }

    public void SetDialogEnable(bool enable)
    {
        helpDialog.gameObject.SetActive(enable);
    }

    public void SetHandEnable(bool enable)
    {
        hand.SetActive(enable);
    }

    /// <summary>
    /// True while the first attack of the player's career is being taught.
    /// </summary>
    public bool GetAttackState()
    {
        return !attackClosed && PlayerDataManager.GetHelpAttackState();
    }

    /// <summary>
    /// Called each frame while a ring waits for the tap: the hand points at it.
    /// </summary>
    public void ShowAttack(Vector3 localPosition)
    {
        if (mType != (int)HELPINDEXSTATE.ATTACK_HELP_TIPS)
        {
            ShowHelpState(HELPINDEXSTATE.ATTACK_HELP_TIPS, 0f, 0f, true);
        }
        SetHandEnable(true);
        hand.transform.localPosition = localPosition;
    }

    public void CloseAttack(float delay)
    {
        attackClosed = true;
        Invoke("HideHelp", delay);
    }

    private void HideHelp()
    {
        SetDialogEnable(false);
        SetHandEnable(false);
    }

    private void OnMenuExit(MenuUIManager.UIState state, int next)
    {
        // The screen entered next shows its own step.
        HideHelp();
    }

    /// <summary>
    /// The HUD (GameInPlayControl) leads the steps of a level; the thermal stage opens here with
    /// the goggles' words. The end screens show their own step (mType is kept for them).
    /// </summary>
    private void OnGameState(GameInUIManager.State state)
    {
        if (state == GameInUIManager.State.GamePlayState && mType == -1 && GetHelperState(HelpState.THERMAL_STATE))
        {
            ShowHelpState(HELPINDEXSTATE.THERMAL_STATE_GIVE_TIPS);
        }
        else if (state == GameInUIManager.State.GameOverState || state == GameInUIManager.State.GamePreOverState || state == GameInUIManager.State.GameHelpOverState)
        {
            HideHelp();
        }
    }

    private void Update()
    {
        // Talk steps that ask for no button move on when the finger lifts from the screen.
        if (Time.time <= shownTime || !Input.GetMouseButtonUp(0) || !helpDialog.gameObject.activeSelf)
        {
            return;
        }
        if (IsHelpIndexState(HELPINDEXSTATE.THERMAL_STATE_GIVE_TIPS))
        {
            ShowHelpState(HELPINDEXSTATE.THERMAL_STATE_CLICK_THERMAL, 0f, 0f, true);
        }
        else if (IsHelpIndexState(HELPINDEXSTATE.SHOT_STATE_SELECT_MISSSION_STATE))
        {
            // The trials are chosen on the mission screen, which shows the next step.
            SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShowMissionState);
        }
        else if (IsHelpIndexState(HELPINDEXSTATE.CHANGE_MISSION_TIPS_STATE))
        {
            HideHelp();
            SingletonUnity<UITopMenu>.Instance.LockLevel = 0;
        }
    }
}
