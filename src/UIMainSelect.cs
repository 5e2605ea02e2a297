/*
 * Selection panel whose only working handler opens the shop menu state; its other handlers and
 * Unity callbacks are empty.
 */
using UnityEngine;

public class UIMainSelect : MonoBehaviour
{
    public void ClickAchivement()
    {
        SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopMenuState);
    }

    public void ClickGoHunt()
    {
    }

    public void ClickWeaponShop()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
