using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The achievement screen (AchievementState): one "AchievementItem" row per achievement, the
/// claimable ones first, and the claim effect.
/// </summary>
public class UIAchievementState : MonoBehaviour
{
    public UIGrid uiGrid;

    public UIScrollView uiScrollView;

    public GameObject getEffect;

    private List<AchievementItem> items = new List<AchievementItem>();

    private bool isPlaying;

    private void Awake()
    {
        SingletonUnity<MenuUIManager>.Instance.ExitState += ExitState;
        SingletonUnity<MenuUIManager>.Instance.EnterFourParmState += EnterState1;
    }

    private void OnDestroy()
    {
        if (SingletonUnity<MenuUIManager>.HasInstance)
        {
            SingletonUnity<MenuUIManager>.Instance.ExitState -= ExitState;
            SingletonUnity<MenuUIManager>.Instance.EnterFourParmState -= EnterState1;
        }
    }

    private void EnterState1(MenuUIManager.UIState state, MenuUIManager.UIState from, object p1, object p2)
    {
        if (state == MenuUIManager.UIState.AchievementState)
        {
            SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
            UpdateList();
            uiScrollView.ResetPosition();
        }
    }

    private void ExitState(MenuUIManager.UIState state, int next)
    {
        if (state == MenuUIManager.UIState.AchievementState)
        {
            CancelInvoke("UpdateList");
            for (int i = 0; i < items.Count; i++)
            {
                Destroy(items[i].gameObject);
            }
            items.Clear();
        }
    }

    /// <summary>
    /// Starts the claim effect at a star of the row; false while the last claim's effect still plays.
    /// </summary>
    public bool PlayGetEffect(Transform row, Vector3 starPosition)
    {
        if (isPlaying)
        {
            return false;
        }
        isPlaying = true;
        getEffect.transform.position = row.TransformPoint(starPosition);
        getEffect.SetActive(true);
        return true;
    }

    /// <summary>
    /// Sorts the rows again once the claim effect has played.
    /// </summary>
    public void UpdateGetList(float delay)
    {
        Invoke("UpdateList", delay);
    }

    private void UpdateList()
    {
        isPlaying = false;
        getEffect.SetActive(false);
        AchievementManager manager = Singleton<AchievementManager>.Instance;
        List<AchievementData> list = DataManager.GetAchievementList().OrderBy(data => Array.IndexOf(SortOrder, manager.GetAchievementState(data))).ToList();
        GameObject prefab = Resources.Load("AchievementItem") as GameObject;
        // New rows each time: a row once shown as finished keeps its reward hidden.
        for (int i = 0; i < items.Count; i++)
        {
            Destroy(items[i].gameObject);
        }
        items.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject row = NGUITools.AddChild(uiGrid.gameObject, prefab);
            row.name = "Item" + i;
            items.Add(row.GetComponent<AchievementItem>());
            items[i].InitItem(list[i], this);
        }
        uiGrid.Reposition();
    }

    private static readonly AchievementManager.AchievementState[] SortOrder =
    {
        AchievementManager.AchievementState.WAIT_GET,
        AchievementManager.AchievementState.IN_PROGRESS,
        AchievementManager.AchievementState.FINISH
    };
}
