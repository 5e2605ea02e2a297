/*
 * Tips dialog that only activates on open; closing plays the fail sound, destroys itself and moves
 * GameInUIManager to the game-over state.
 */
using UnityEngine;

public class UIOrganTipsDialog : MonoBehaviour
{
    public UIOrganTipsDialog()
    {
    }

    public void CloseDialog()
    {
        SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_FAIL, 0.5f, 0f);
        // Unity defers Destroy until the end of the frame, so the state change below still runs.
        Destroy(gameObject);
        SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameOverState);
    }

    public void OpenDialog()
    {
        NGUITools.SetActive(gameObject, true);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
