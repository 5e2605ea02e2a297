using UnityEngine;

/// <summary>
/// Asks before buying a weapon on the equipment screen; short of money it offers the bank.
/// </summary>
public class BuyConfirmLogic : MonoBehaviour
{
    public EquipManagerLogic equipManagerLogic;
    public UILabel priceLabel;
    private UserWeapon weapon;

    public void setWeaponInfo(UserWeapon w)
    {
        weapon = w;
        priceLabel.text = w.resource.ToString();
    }

    public void OnConfirm()
    {
        if (!GameZomSetting.GetInstance().buyWeapon(weapon))
        {
            equipManagerLogic.ShowLuckOfMoney(weapon.resource);
        }
        equipManagerLogic.UpdateDataInTable();
        Destroy(gameObject);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
