/*
 * When the UI manager enters the help-over state, turns off the top menu's options and opens its
 * help-over dialog. The handler is attached to the manager's EnterState delegate in OnEnable and
 * detached in OnDisable.
 */
using UnityEngine;

public class GameInHelpOverControl : MonoBehaviour {
    private void EnterState(GameInUIManager.State state) {
        if (state == GameInUIManager.State.GameHelpOverState) {
            SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
            SingletonUnity<UITopMenu>.Instance.ClikcHelpOverDialog();
           }
    }

    private void OnDisable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            // Removal matches on target and method, so the new delegate detaches the one OnEnable
            // added.
            uiManager.EnterState = (System.Action<GameInUIManager.State>)System.Delegate.Remove(uiManager.EnterState, new System.Action<GameInUIManager.State>(EnterState));
        }
    }
    private void OnEnable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            uiManager.EnterState = (System.Action<GameInUIManager.State>)System.Delegate.Combine(uiManager.EnterState, new System.Action<GameInUIManager.State>(EnterState));
        }
    }
}
