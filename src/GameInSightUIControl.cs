/*
 * Links the scope UI to the current player's weapon sight. Start takes the player and seeds both
 * sliders from the sight. After that, Update pushes the zoom slider's value into the sight every
 * frame and refreshes the magnification label when it changes. SetBatteryState swaps the infrared
 * sprites between powered and unpowered looks. OnEnable subscribes to the UI manager's state
 * changes and, if the shot help step is active, aims that help at the shot button.
 */
using UnityEngine;

public class GameInSightUIControl : MonoBehaviour {
   	
	void Start () {
        // player is set here, and Unity runs Start before the first Update, so UpdateZoomSlider
        // has it on every call.
        player = SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer;
        InitSlider();
	}

  
	void Update () {
        UpdateZoomSlider(uiSightSlider.Value);
	}
    /// <summary>
    /// 该关卡中被射击对象的姿态
    /// </summary>
    public UILabel ShowAnimaNameLabel;
    public UISightSlider uiSightSlider;
    /// <summary>
    /// 显示热能信息
    /// </summary>
    public UISlider InfraredSlider;
    /// <summary>
    /// 显示电量信息
    /// </summary>
    public UILabel UIBatteryLabel;
    /// <summary>
    /// 电量标志
    /// </summary>
    public GameObject UIBatteryInfo;
    public TweenAlpha UIBatteryInfoAIpha;
    public ParticleSystem UIBatterySystem;
    /// <summary>
    /// 充电按钮
    /// </summary>
    public UIButton UIBatteryButton;
    /// <summary>
    /// 红外线图标
    /// </summary>
    public UISprite InfraredIconTips;
    /// <summary>
    /// 红外线背景
    /// </summary>
    public UISprite InfraredBkTips;
    
    public GameObject UIBatteryGameObject;
    public GameObject UIInfraredGameObject;
    public GameObject UIShotButtonGameObject;
    public Transform UIBatteryTrans;
    public Transform UISliderTrans;
    public Transform UIInfraredBkTrans;

    /// <summary>
    /// 设置倍数
    /// </summary>
    private UILabel zoomLabel;
    /// <summary>
    /// 设置物体的显示属性
    /// </summary>
    private Vector2 showSize;

    /// <summary>
    /// The -1 start differs from any non-negative magnification, so the first update always writes
    /// the label.
    /// </summary>
    private float lastZoomValue = -1;
    private Animal animal;
    private Player player;

    float startZoomValue;
    private bool firstShow = true;
    /// <summary>
    /// 电池是否有电
    /// </summary>
    private bool batteryState = true;

    private bool stateChanged= false;

    private Vector3 savedPosition;

    private int stateIndex=-1;
    /// <summary>
    /// 进入某个状态处理
    /// </summary>
    /// <param name="state"></param>
    private void EnterState(GameInUIManager.State state){
        if (state == GameInUIManager.State.GamePlayState) {
        }
    }
    /// <summary>
    /// 初始化进度条状态
    /// </summary>
    private void InitSlider() {
        Sight sight = player.Weapon.WeaponSight;

        if (uiSightSlider != null) {
            // The slider takes the sight's current zoom, so the first Update pushes the same value
            // back and the view does not jump.
            uiSightSlider.Value = sight.Zoom;
        }
        startZoomValue = uiSightSlider.Value;
        UpdateZoomSlider(uiSightSlider.Value);
        //初始化红外线，可以解锁就初始化
        if (sight != null) {
            // The infrared slider shows the Battery value read here at start.
            InfraredSlider.value = sight.Battery;
        }
    }
    /// <summary>
    /// 注销使用过程
    /// </summary>
    private void OnDisable(){
        if (SingletonUnity<GameInUIManager>.HasInstance){
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            uiManager.EnterState = (System.Action<GameInUIManager.State>)System.Delegate.Remove(uiManager.EnterState, new System.Action<GameInUIManager.State>(EnterState));
        }
    }
    /// <summary>
    /// 状态处理函数
    /// </summary>
    private void OnEnable(){
        if (SingletonUnity<GameInUIManager>.HasInstance){
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            uiManager.EnterState = (System.Action<GameInUIManager.State>)System.Delegate.Combine(uiManager.EnterState, new System.Action<GameInUIManager.State>(EnterState));
        }
        if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
        {
            SingletonUnity<GameHelperManager>.Instance.SetTargetObject(UIShotButtonGameObject);
            SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_SHOT_STATE);
        }


    }
    /// <summary>
    /// 设置电池状态
    /// </summary>
    public void SetBatteryState(bool hasPower) {
        // Sprites change only when the state flips. batteryState starts true, so a first call with
        // true leaves them untouched.
        if (this.batteryState != hasPower) {
            if (!hasPower) {
                InfraredIconTips.spriteName = "UI_Game_infrared_noelectricity_icon";
                InfraredBkTips.spriteName = "UI_Game_infrared_noelectricity";
            }
            else {
                InfraredIconTips.spriteName = "UI_Game_infrared_electricity_icon";
                InfraredBkTips.spriteName = "UI_Game_infrared_electricity_1";
            }
            
            this.batteryState = hasPower;
        }
    }
	/// <summary>
    /// 缩放摄像机，调用uiSightSlider值
	/// </summary>
	/// <param name="zoomValue"></param>
    private void UpdateZoomSlider(float zoomValue) {
        Sight sight = player.Weapon.WeaponSight;
        //主要是设置了相机的视角
        sight.SetZoomAmount(zoomValue, true);
        // Maps the zoom amount to a magnification between MinZoom and MaxZoom, rounded to 2
        // decimals; for example, from 1 to 8 at 0.5 this gives 4.5, shown as "4.5X".
        zoomValue = Mathf.Round(Mathf.Lerp(sight.MinZoom, sight.MaxZoom, sight.Zoom) * 100)/ 100.0f;

        // The label is rewritten only when the rounded magnification moves by more than 0.001, so
        // steady frames need no text update. It shows one decimal followed by X.
        if (Mathf.Abs(zoomValue - lastZoomValue) > 0.001f) {
            if (zoomLabel == null) {
                // The label is looked up among the slider's children once and then cached. If none
                // is found, the lookup repeats on the next change.
                zoomLabel = uiSightSlider.GetComponentInChildren<UILabel>();
            }
            if (zoomLabel != null) {
                zoomLabel.text = zoomValue.ToString("f1") + 'X';
            }
            lastZoomValue = zoomValue;
        }
    }
}
