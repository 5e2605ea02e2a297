/*
 * Sets up the level preview. Awake creates the player. Start then either runs the showcase camera,
 * fills the goal and reward labels and checks the truck help step, or, for bird levels, starts the
 * level at once. While the truck help step is not active, any touch or left click starts the level
 * through ClickStart, which also closes the feature view.
 */
using UnityEngine;

public class GameInPreviewControl : MonoBehaviour {
     public UILabel RewardUILabel;
    /// <summary>
    /// 显示物体信息Label
    /// </summary>
    public UILabel ObjectShowLabel;
    /// <summary>
    /// 开始按钮
    /// </summary>
    public GameObject UIPreviewButton;

    void Awake() {
        SingletonDontDestoryUnity<GameManger>.Instance.CreaterPlayer();
    }

    //检测帮助，并进入游戏场景
    private void CheckGameHelper()
    {
        // With the truck help step active, the UI is flagged as help UI and the truck showcase
        // help is shown in place of feature view 1.
        if ( SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE))
        {
            SingletonUnity<GameInUIManager>.Instance.IsHelpUI = true;
            SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.TRUCK_SHOW_CASE_STATE, false);
        }
        else
        {
            SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(1);
        }
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void ClickStart() {
        // The help hand is hidden only while the truck help step is active.
        if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE)) {
            SingletonUnity<GameHelperManager>.Instance.SetHandEnable(false);
        }
        SingletonDontDestoryUnity<GameManger>.Instance.StartLevel();
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
    }
    private void EnterState(GameInUIManager.State state) {
        if (state == GameInUIManager.State.GamePreViewState) {
            
        }
    }
    private void OnDisable() {
        if (SingletonUnity<GameInUIManager>.HasInstance) {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            uiManager.EnterState = (System.Action<GameInUIManager.State>)System.Delegate.Remove(uiManager.EnterState, new System.Action<GameInUIManager.State>(EnterState));
        }
    }
    private void OnEnable() {
        if (SingletonUnity<GameInUIManager>.HasInstance) {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            uiManager.EnterState = (System.Action<GameInUIManager.State>)System.Delegate.Combine(uiManager.EnterState, new System.Action<GameInUIManager.State>(EnterState));
        }
    }
    /// <summary>
    /// 显示当前这么获取奖励
    /// </summary>
    public void ShowObjectInfo() {
        LevelManager levelmanager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        ObjectShowLabel.text = StringUtil.GetObjectInfoStr(levelmanager);
        // bounsValue is shown as a plain number, while the goal text comes from StringUtil.
        RewardUILabel.text = levelmanager.CurrentLevelData.bounsValue.ToString();
    }

    void Start() {
        LevelManager levelmanager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        //表示不是直接进入状态，就需要显示这个界面
        if (levelmanager.CurrentLevelData.animType != AnimalData.AnimalType.Bird) {
            StartCaseCamera();
            ShowObjectInfo();
            CheckGameHelper();
        }
        else {
            SingletonDontDestoryUnity<GameManger>.Instance.StartLevel();
        }
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_LEVEL, "level_enter",levelmanager.CurrentLevelData.missionMode.ToString());
    }
    /// <summary>
    /// 开始游戏的时候有个摄像移动
    /// </summary>
    public void StartCaseCamera() {
        SingletonUnity<PlayerCamera>.Instance.StartShowCase();
    }

    void Update() {
        if (!SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE)) {
            // Any active touch, or a left mouse press this frame, starts the level.
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
                ClickStart();
            }
        }    
    }
}
