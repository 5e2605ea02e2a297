using UnityEngine;

/// <summary>
/// Disables the top-menu options and opens the helper-over dialog when the helper-over state
/// begins.
/// </summary>
public class GameInHelpOverControl : MonoBehaviour {
    private void EnterState(GameInUIManager.State state) {
        if (state == GameInUIManager.State.GameHelpOverState) {
            SingletonUnity<UITopMenu>.Prop_0.SetEnableOptions(false);
            SingletonUnity<UITopMenu>.Prop_0.ClikcHelpOverDialog();
           }
    }

    private void OnDisable()
    {
        if (SingletonUnity<GameInUIManager>.Boolean_0)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Prop_0;
            // Removing with a new delegate for the same method works because delegates compare by
            // target and method.
            uiManager.action_0 = (System.Action<GameInUIManager.State>)System.Delegate.Remove(uiManager.action_0, new System.Action<GameInUIManager.State>(EnterState));
        }
    }
    private void OnEnable()
    {
        if (SingletonUnity<GameInUIManager>.Boolean_0)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Prop_0;
            uiManager.action_0 = (System.Action<GameInUIManager.State>)System.Delegate.Combine(uiManager.action_0, new System.Action<GameInUIManager.State>(EnterState));
        }
    }
}
