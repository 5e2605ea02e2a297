/*
 * Reuses GameObjects through a list of inactive items. GetItem takes the oldest pooled item or
 * instantiates one from a Resources path, and RecyleItem deactivates items and puts them back in
 * the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPool
{
    private List<GameObject> itemList = new List<GameObject>();

    public void Destroy()
    {
        // Only empties the list; the pooled objects are not destroyed.
        itemList.Clear();
    }

    public GameObject GetItem(string path)
    {
        GameObject item = null;
        if (itemList.Count > 0)
        {
            item = itemList[0];
            itemList.RemoveAt(0);
        }
        // A pooled item is reused whatever path is passed; one destroyed in the meantime compares
        // equal to null and is replaced by a fresh instance.
        if (item == null)
        {
            item = GameObject.Instantiate(Resources.Load(path)) as GameObject;
        }
        NGUITools.SetActive(item, true);
        return item;
    }

    public void RecyleItem(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            RecyleItem(list[i]);
        }
    }

    public void RecyleItem(GameObject item)
    {
        itemList.Add(item);
        item.SetActiveRecursively(false);
    }

    public void SetActive(bool use)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetActiveRecursively(use);
        }
    }
}
