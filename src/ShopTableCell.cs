using UnityEngine;

/// <summary>
/// A cell of the shop table: gear, an item pack or a bank payment, bought through the shop's dialogs.
/// </summary>
public class ShopTableCell : MonoBehaviour
{
    public ShopManagerLogic manager;
    public WeaponConfiguration.ShopItem item;
    public WeaponConfiguration.Payment payment;
    public UILabel priceLabel;

    public void updateData()
    {
        priceLabel.text = payment != null ? payment.resource.ToString() : item.resource.ToString();
    }

    public void OnBuy()
    {
        if (payment != null)
        {
            manager.OnBuyBank(payment);
        }
        else if (manager.currentForce == ShopManagerLogic.Force.ITEMS)
        {
            manager.OnBuyItems(item);
        }
        else
        {
            manager.OnBuyCharacter(item);
        }
    }
}
