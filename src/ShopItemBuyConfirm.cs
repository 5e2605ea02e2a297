using UnityEngine;

/// <summary>
/// Asks before buying a pack of an item. Bought: the owner refreshes; short: the owner offers the
/// bank (ShowLuckOfMoney) for the pack's price.
/// </summary>
public class ShopItemBuyConfirm : MonoBehaviour
{
    public WeaponConfiguration.ShopItem item;
    public GameObject updateGameObject;
    public UILabel priceLabel;

    // Items come five at a time, as FailRecommendViewController buys them.
    protected virtual int packSize
    {
        get { return 5; }
    }

    public void updateData()
    {
        priceLabel.text = (item.resource * packSize).ToString();
    }

    protected virtual bool buy()
    {
        return GameZomSetting.GetInstance().buyItems(item, packSize);
    }

    public void OnConfirm()
    {
        if (!buy())
        {
            updateGameObject.SendMessage("ShowLuckOfMoney", item.resource * packSize);
        }
        updateGameObject.SendMessage("UpdateDataInTable");
        Destroy(gameObject);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
