using UnityEngine;

/// <summary>
/// Asks before buying one piece of gear; once bought the owner equips it (tryEquipAutomatic).
/// </summary>
public class ShopCharacterBuyConfirm : ShopItemBuyConfirm
{
    protected override int packSize
    {
        get { return 1; }
    }

    protected override bool buy()
    {
        if (!GameZomSetting.GetInstance().buyCharacter(item))
        {
            return false;
        }
        updateGameObject.SendMessage("tryEquipAutomatic", item);
        return true;
    }
}
