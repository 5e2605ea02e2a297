using UnityEngine;

/// <summary>
/// A gear cell (bullet-proof vest, glove) of the equipment table: buys or equips its gear.
/// </summary>
public class EquipTableCharacterCell : MonoBehaviour
{
    public WeaponConfiguration.ShopItem item;
    public EquipManagerLogic manager;

    public GameObject buyBtnObject;
    public GameObject equipBtnObject;

    public void OnBuy()
    {
        manager.OnBuyCharacter(item);
    }

    public void OnEquip()
    {
        manager.OnEquipCharacter(item);
    }

    // Gear not owned offers Buy, owned gear Equip.
    public void updateData()
    {
        bool owned = GameZomSetting.GetInstance().getPackItemNum(item.id) > 0;
        buyBtnObject.SetActive(!owned);
        equipBtnObject.SetActive(owned);
    }
}
