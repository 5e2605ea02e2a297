using UnityEngine;

/// <summary>
/// The GameObject form of TransformUtil.FindChildTransform.
/// </summary>
public static class TranformUtil
{
    public static GameObject FindChildGameObject(GameObject root, string name)
    {
        Transform child = TransformUtil.FindChildTransform(root.transform, name);
        return child != null ? child.gameObject : null;
    }
}
