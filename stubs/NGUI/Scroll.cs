// A stand-in for the NGUI library: UIGrid, UIScrollView, UICenterOnChild, UICenterOnClick and SpringPanel's callback.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    private void Start() { Reposition(); }

    // Active children in order, left to right, then the next line downward after maxPerLine (0 = one line).
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
            i++;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    // Nothing scrolls in the stand-in: the content stays where its grid put it.
    public void ResetPosition() { }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
}

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
    private GameObject mCenteredObject;

    public GameObject centeredObject => mCenteredObject;

    // The stand-in moves nothing, so centring ends at once and onFinished fires.
    public void CenterOn(Transform target)
    {
        mCenteredObject = target != null ? target.gameObject : null;
        onFinished?.Invoke();
    }
}

// On a list item: a tap centres the item in its grid's UICenterOnChild, unless the game has disabled
// that (a tutorial freezes the store's list).
public class UICenterOnClick : MonoBehaviour
{
    private void OnClick()
    {
        UICenterOnChild center = transform.parent != null ? transform.parent.GetComponent<UICenterOnChild>() : null;
        if (center != null && center.enabled) center.CenterOn(transform);
    }
}
