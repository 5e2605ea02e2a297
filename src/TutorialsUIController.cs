using UnityEngine;

/// <summary>
/// The tutorial layer of the HUD: the guide ("MM") saying a step's word over a dimming mask.
/// Releasing the mask tells the current step (eventObject) through OnMaskRelease.
/// </summary>
public class TutorialsUIController : MonoBehaviour
{
    public GameObject eventObject;
    public GameObject mm;
    public UILabel wordLabel;
    public TutorialsMaskController mask;

    public void ShowMMAndWord(string word)
    {
        mask.gameObject.SetActive(true);
        mask.acc = 1.5f;
        mm.SetActive(true);
        wordLabel.text = word;
    }

    public void ShowMaskDisappear()
    {
        mask.disappear();
        mm.SetActive(false);
    }

    void OnPress(bool pressed)
    {
        if (!pressed && eventObject != null)
        {
            eventObject.SendMessage("OnMaskRelease", SendMessageOptions.DontRequireReceiver);
        }
    }
}
