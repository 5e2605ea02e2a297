using UnityEngine;

/// <summary>
/// Asks before paying to open a locked slot: an item slot by its index, the second weapon slot by
/// -1. Opened: updateObject refocuses it (updateUnlockItemSlotForce); short: it offers the bank.
/// </summary>
public class UnlockItemConfirm : MonoBehaviour
{
    public PlayerConfiguration.EquipSlot slot;
    public int index;
    public GameObject updateObject;
    public UILabel priceLabel;

    private Resource price()
    {
        WeaponConfiguration c = GameZomSetting.GetInstance().weaponConfiguration;
        return index < 0 ? c.rightWeaponPrice : c.itemSlotPrices[index];
    }

    public void updateData()
    {
        priceLabel.text = price().ToString();
    }

    public void OnConfirm()
    {
        if (GameZomSetting.GetInstance().pay(price()))
        {
            slot.unlockState = 1;
            GameZomSetting.GetInstance().save();
            updateObject.SendMessage("updateUnlockItemSlotForce", index);
        }
        else
        {
            updateObject.SendMessage("ShowLuckOfMoney", price());
        }
        Destroy(gameObject);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
