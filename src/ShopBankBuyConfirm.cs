using UnityEngine;

/// <summary>
/// Asks before a bank payment and hands it to the store's billing; the store calls
/// GameZomSetting.OnPaySuccess once the player has paid.
/// </summary>
public class ShopBankBuyConfirm : MonoBehaviour
{
    public WeaponConfiguration.Payment payment;
    public GameObject updateGameObject;
    public UILabel label;

    public void updateData()
    {
        label.text = payment.resource.ToString();
    }

    public void OnConfirm()
    {
        updateGameObject.GetComponent<ShopManagerLogic>().curPayment = payment;
        if (!Billing.Pay(payment.sku))
        {
            Debug.Log("Payment not made: " + payment.sku);
        }
        Destroy(gameObject);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
