using UnityEngine;

/// <summary>
/// The cross-hair of the scope (an object of the sight panel); it is shown only while aiming.
/// </summary>
public class SightReticle : MonoBehaviour
{
    private bool visible = true;

    public void SetVisual(bool show)
    {
        if (this.visible != show)
        {
            this.visible = show;
            base.gameObject.SetActive(show);
        }
    }
}
