// A stand-in for the NGUI library: NGUITools, with this game's additions AddMyChild and ExtendWidgetCollider.
using UnityEngine;

public static class NGUITools
{
    // As NGUI: activating an object whose children are all inactive activates them too, down the tree.
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    private static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf) return;
        }
        for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i));
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return AddMyChild(parent, (GameObject)Object.Instantiate(prefab));
    }

    // This game's addition: puts an existing object (a pooled item) under parent as AddChild places a new one.
    public static GameObject AddMyChild(GameObject parent, GameObject go)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // A new child "Sprite" drawn above every widget already under go.
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
        GameObject child = new GameObject("Sprite");
        AddMyChild(go, child);
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        sprite.depth = depth + 1;
        return sprite;
    }

    // Widgets find their panel again when their parent changes; the stand-in keeps no such link.
    public static void MarkParentAsChanged(GameObject go) { }

    // Both ends included, as NGUI.
    public static int RandomRange(int min, int max)
    {
        return min == max ? min : Random.Range(min, max + 1);
    }

    // This game's addition: sizes go's BoxCollider to its widget's size times scale.
    public static void ExtendWidgetCollider(GameObject go, Vector2 scale)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        UIWidget widget = go.GetComponentInChildren<UIWidget>();
        if (box == null || widget == null) return;
        box.size = new Vector3(widget.width * scale.x, widget.height * scale.y, box.size.z);
    }
}
