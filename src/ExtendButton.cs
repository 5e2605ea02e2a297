/*
 * Enlarges the widget's collider by ExtendScale through NGUI, with the widget's automatic collider
 * resizing switched off.
 */
using UnityEngine;

public class ExtendButton : MonoBehaviour
{
    public Vector2 ExtendScale = Vector2.one;
    public bool isOnlyOnce = true;
    private int updateCount;

    private void Awake()
    {
        this.updateCount = 0;
        UIWidget component = base.GetComponent<UIWidget>();
        if (component != null)
        {
            component.autoResizeBoxCollider = false;
        }
    }

    private void Start()
    {
        this.Update();
    }

    private void Update()
    {
        NGUITools.ExtendWidgetCollider(base.gameObject, this.ExtendScale);
        this.updateCount++;
        // With isOnlyOnce in play mode, the Start call and four Updates apply it, and then the
        // component disables itself.
        if ((this.isOnlyOnce && Application.isPlaying) && (this.updateCount > 4))
        {
            base.enabled = false;
        }
    }
}
