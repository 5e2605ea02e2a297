using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every live component of type T in one static list: added on Awake, removed on OnDestroy.
/// </summary>
public class ListedUnity<T> : MonoBehaviour where T : MonoBehaviour
{
    private static readonly List<T> list = new List<T>();

    public static List<T> List
    {
        get { return list; }
    }

    public static void Clear()
    {
        list.Clear();
    }

    public virtual void Awake()
    {
        list.Add(this as T);
    }

    public virtual void OnDestroy()
    {
        list.Remove(this as T);
    }
}
