/*
 * Refreshes the child quest rows from DailyQuestManager.missions every time the panel is enabled.
 * Awake also subscribes two MenuUIManager events to handlers with empty bodies.
 */
using System;
using UnityEngine;

public class DailyQuestUI : MonoBehaviour
{

    private DailyQuestItem[] items;

    void Awake()
    {
        this.items = this.GetComponentsInChildren<DailyQuestItem>();
        SingletonUnity<MenuUIManager>.Instance.ExitState += new Action<MenuUIManager.UIState, int>(this.ExitState);
        SingletonUnity<MenuUIManager>.Instance.EnterFourParmState += new Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(this.EnterState);
    }

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        this.SetDailyQuestItem();
    }

    private void OnDestroy()
    {

    }

    private void EnterState(MenuUIManager.UIState newState, MenuUIManager.UIState oldState, object firstParam, object secondParam)
    {
    }

    private void ExitState(MenuUIManager.UIState state, int param)
    {
    }

    private void SetDailyQuestItem()
    {
        int[][] missions = DailyQuestManager.missions;
        // Row i shows mission i, so there must be no more DailyQuestItem children than missions;
        // while missions is still null, before DailyQuestManager.Init, the rows are left as they
        // are.
        if (missions != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                this.items[i].InitItem(missions[i], i);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
