using UnityEngine;

public static class TransformUtil
{
    /// <summary>
    /// Depth-first search of every descendant of root (not root itself) for the first one with
    /// this name; null when there is none.
    /// </summary>
    public static Transform FindChildTransform(Transform root, string name)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindChildTransform(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
