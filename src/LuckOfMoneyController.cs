using UnityEngine;

/// <summary>
/// The "lack of money" offer: tells what is missing for a price and takes the player to the bank,
/// to the cash payments when cash is short.
/// </summary>
public class LuckOfMoneyController : MonoBehaviour
{
    public GameObject pushNotificationObject;
    // The price that could not be paid.
    public Resource resource;
    public UILabel label;

    private Resource missing()
    {
        Resource have = GameZomSetting.GetInstance().resource;
        return new Resource { cash = Mathf.Max(0, resource.cash - have.cash), gold = Mathf.Max(0, resource.gold - have.gold) };
    }

    public void updateData()
    {
        label.text = missing().ToString();
    }

    public void OnConfirm()
    {
        GameZomSetting.GetInstance().bankSource = GameZomSetting.BANK_SOURCE.LUCK_OF_MONEY;
        pushNotificationObject.SendMessage(missing().cash > 0 ? "OnPushToBankLuckOfMoneyCash" : "OnPushToBankLuckOfMoney");
        Destroy(gameObject);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
