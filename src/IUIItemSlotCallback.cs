/// <summary>
/// Told when the player taps an item in a HUD item slot.
/// </summary>
public interface IUIItemSlotCallback
{
    void OnUserItem(WeaponConfiguration.ShopItem item);
}
