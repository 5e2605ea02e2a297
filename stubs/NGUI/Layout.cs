// A stand-in for the NGUI library: panels, the UI root and the anchors; they keep their values, no layout is computed.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualHeight = 720;

    private void OnEnable() { list.Add(this); }

    private void OnDisable() { list.Remove(this); }
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset = Vector2.zero;
}

public class UIStretch : MonoBehaviour
{
    public Vector2 relativeSize = Vector2.one;
}
