using UnityEngine;

/// <summary>
/// A gear cell (bullet-proof vest, glove) of the equipment table: buys or equips its gear.
/// </summary>
public class EquipTableCharacterCell : MonoBehaviour
{
    public WeaponConfiguration.ShopItem item;
    public EquipManagerLogic manager;

    public void OnBuy()
    {
        manager.OnBuyCharacter(item);
    }

    public void OnEquip()
    {
        manager.OnEquipCharacter(item);
    }
}
