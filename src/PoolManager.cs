/*
 * Pools GameObjects by Resources path. ActiveGameObject takes the last free object of a path from
 * freeObjects, or instantiates the prefab under this manager and records it in allObjects. Destory
 * hides an object at once or after a delay through DeactiveGameObject, which reparents it here and
 * puts it back in the path's free list. DestroyGameObject destroys everything the pool made and
 * empties both collections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses effect objects made from Resources prefabs: ActiveGameObject hands out a free one (or a
/// new one) for a path, Destory/DeactiveGameObject take it back hidden.
/// </summary>
public class PoolManager : SingletonUnity<PoolManager>
{
    /// <summary>
    /// Objects waiting to be reused, per path; GetFreeList adds a path's list the first time it is
    /// asked for.
    /// </summary>
    private Dictionary<string, List<GameObject>> freeObjects = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Every object this pool instantiated, free or handed out, so DestroyGameObject can reach them
    /// all.
    /// </summary>
    private List<GameObject> allObjects = new List<GameObject>();

    private List<GameObject> GetFreeList(string path)
    {
        List<GameObject> list;
        if (!this.freeObjects.TryGetValue(path, out list))
        {
            list = new List<GameObject>();
            this.freeObjects.Add(path, list);
        }
        return list;
    }

    /// <summary>
    /// A free object of the path; the caller places and activates it. Null without a prefab.
    /// </summary>
    public GameObject ActiveGameObject(string path)
    {
        List<GameObject> list = this.GetFreeList(path);
        // Entries destroyed elsewhere compare equal to null under Unity, so they are dropped and
        // the next one is tried.
        while (list.Count > 0)
        {
            GameObject free = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            if (free != null)
            {
                return free;
            }
        }
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        // A new object joins allObjects but enters the free list only once it is returned.
        GameObject created = UnityEngine.Object.Instantiate(prefab) as GameObject;
        created.transform.parent = base.transform;
        this.allObjects.Add(created);
        return created;
    }

    public void Destory(GameObject target, string path, float delay)
    {
        if (delay <= 0f)
        {
            this.DeactiveGameObject(path, target);
            return;
        }
        // The delayed return runs as a coroutine on this manager, so StopAllCoroutines in
        // DestroyGameObject cancels it.
        base.StartCoroutine(this.DeactiveLater(target, path, delay));
    }

    private IEnumerator DeactiveLater(GameObject target, string path, float delay)
    {
        yield return new WaitForSeconds(delay);
        this.DeactiveGameObject(path, target);
    }

    public void DeactiveGameObject(string path, GameObject target)
    {
        if (target == null)
        {
            return;
        }
        target.SetActiveRecursively(false);
        target.transform.parent = base.transform;
        List<GameObject> list = this.GetFreeList(path);
        // Without this check, returning one object twice would list it twice and hand it to two
        // callers.
        if (!list.Contains(target))
        {
            list.Add(target);
        }
    }

    /// <summary>
    /// Makes free objects of the path until count are waiting.
    /// </summary>
    public void PreLoadGameObject(string path, int count)
    {
        for (int i = this.GetFreeList(path).Count; i < count; i++)
        {
            GameObject created = this.ActiveGameObject(path);
            if (created == null)
            {
                // No prefab for the path, so nothing can be preloaded.
                return;
            }
            this.DeactiveGameObject(path, created);
        }
    }

    public void DestroyGameObject()
    {
        base.StopAllCoroutines();
        for (int i = 0; i < this.allObjects.Count; i++)
        {
            if (this.allObjects[i] != null)
            {
                UnityEngine.Object.Destroy(this.allObjects[i]);
            }
        }
        this.allObjects.Clear();
        this.freeObjects.Clear();
    }
}
