using UnityEngine;

/// <summary>
/// Short notice of a reached achievement tier; hides itself after the given time.
/// </summary>
public class ToastAchievementDialog : MonoBehaviour
{
    public UILabel titleLabel;

    public UILabel infoLabel;

    public void Init(AchievementData data, float duration)
    {
        titleLabel.text = data.title;
        infoLabel.text = data.Description;
        CancelInvoke("Hide");
        Invoke("Hide", duration);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
