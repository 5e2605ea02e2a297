/*
 * Drives the pause screen. On entering the pause state it fills the level info label, hides the
 * weapon reticle, turns off the top-menu options and shows feature view 1. Continue returns from
 * pause, and exit resets the time scale and leaves the level. Retry charges energy and restarts
 * the level scene one second later, through retryTime, which ClicRetry sets and Update polls.
 */
using UnityEngine;
using System.Collections;

public class GameInPauseControl : MonoBehaviour {
    /// <summary>
    /// 当前关卡的信息
    /// </summary>
    public UILabel ObjectLabel;
    /// <summary>
    /// 重玩按钮用于控制状态
    /// </summary>
    public UIButton uiretryButton;
    /// <summary>
    /// -1 means no retry is pending. A positive value is the real time at which Update calls
    /// RetryGame.
    /// </summary>
    private float retryTime = -1;
    /// <summary>
    /// 继续游戏的时候
    /// </summary>
    public void ClickContineButton(){
        SingletonUnity<GameInUIManager>.Instance.ReturnPause();
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
    }

    public void ClicRetry() {
        LevelManager levelmanager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        // The call with true decides the branch, and the same cost is passed again with false
        // further down. If that check fails, the buy-energy dialog opens and an energy-empty event
        // is sent with the player level.
        if (PlayerDataManager.UsePlayerEnergy(levelmanager.CurrentLevelData.energyCost, true)) {
            PlayerDataManager.CounterShootNum++;
            // Real time is used so the one-second delay still elapses while Time.timeScale is 0.
            retryTime = Time.realtimeSinceStartup + 1;
            StartCoroutine(NextFrame());

            SingletonUnity<GameInUIManager>.Instance.SetClickEnable();
            //消耗体力，用于重玩
            PlayerDataManager.UsePlayerEnergy(levelmanager.CurrentLevelData.energyCost,false);
            //销毁之前关卡的人物
            SingletonDontDestoryUnity<GameManger>.Instance.SetGameStateNone();
            SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        }
        else{
            //调用购买体力
            SingletonUnity<UITopMenu>.Instance.ClickBuyEnergy();
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_USEENERGY, GameManger.PARAM_ENERGYEMPTY, PlayerDataManager.GetPlayerLevel().ToString());
        }
    }

    private void EnterState(GameInUIManager.State state) {
        if (state == GameInUIManager.State.GamePauseState) {
            ShowInfo();
            SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
            SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(1);
        }
    }
    /// <summary>
    /// 退出游戏关卡，设置设备状态
    /// </summary>
    public void GameInPauseExit() {
        // The weapon's state is set to 0 only when a "CurrentTry" key was saved.
        if (PlayerPrefs.HasKey("CurrentTry")) {
            PlayerDataManager.SaveWeaponState(PlayerPrefs.GetString("CurrentTry"), 0);
        }
        PlayerDataManager.CounterShootNum++;
        Time.timeScale = 1;
        SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein();
    }

    /// <summary>
    /// yield return null resumes on the next frame whatever the time scale, so the retry button is
    /// disabled and tinted grey at 0.2 alpha one frame after the click.
    /// </summary>
    IEnumerator NextFrame() {
        yield return null;
        uiretryButton.enabled = false;
        uiretryButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.2f);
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
    public void RetryGame() {
        // Scene loads go through the scene named Empty; NextSceneName is set to the level scene
        // beforehand.
        Time.timeScale = 1;

        SingletonDontDestoryUnity<GameManger>.Instance.UnloadResources();
        LevelManager levelmanager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName = levelmanager.CurrentLevelData.ScenceName;
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_LEVEL, "level_pause_retry", levelmanager.CurrentLevelData.missionMode.ToString());
        Application.LoadLevel("Empty");
    }

    private void ShowInfo() {
        LevelManager levelmanager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        //暂停设置显示人数，追击，BOSSDB要不就捕获动物
        ObjectLabel.text = StringUtil.GetPlayingObjectInfoStr(levelmanager);
        SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.Weapon.Reticle.SetVisual(false);
    }

    void Update() {
        // The retry fires once, because retryTime goes back to -1 right after RetryGame.
        if (retryTime > 0 && retryTime <= Time.realtimeSinceStartup) {
            RetryGame();
            retryTime = -1;
        }
           
    }
}
