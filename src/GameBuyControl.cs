/*
 * Opens the in-game purchase menu, with the top-menu options disabled, when GameInUIManager enters
 * GameBuyState. OnEnable adds EnterState to the manager's EnterState delegate and OnDisable
 * removes it, in both cases only when a manager instance exists.
 */
using UnityEngine;

public class GameBuyControl : MonoBehaviour
{
    private int buyType;

    private void EnterState(GameInUIManager.State state)
    {
        if (state == GameInUIManager.State.GameBuyState)
        {
            buyType = SingletonUnity<GameInUIManager>.Instance.BuyType;
            SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
            // BuyType picks the item: 0 means drink and any other value means battery.
            if (buyType == 0)
            {
                SingletonUnity<UITopMenu>.Instance.ClickGameInBuyDrink();
            }
            else
            {
                SingletonUnity<UITopMenu>.Instance.ClickGameInBuyBattery();
            }
        }
    }

    private void OnDisable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            // Delegate.Remove matches by target and method, so the new delegate built here removes
            // the one that OnEnable added.
            uiManager.EnterState = (System.Action<GameInUIManager.State>) System.Delegate.Remove(uiManager.EnterState,
                new System.Action<GameInUIManager.State>(EnterState));
        }
    }

    private void OnEnable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            uiManager.EnterState = (System.Action<GameInUIManager.State>) System.Delegate.Combine(uiManager.EnterState,
                new System.Action<GameInUIManager.State>(EnterState));
        }
    }

    private void Update()
    {
    }
}
