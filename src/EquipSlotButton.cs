using UnityEngine;

/// <summary>
/// A slot of the equipment screen ("mainWeaponSlot", "item2Slot" ...): a tap focuses it.
/// </summary>
public class EquipSlotButton : MonoBehaviour
{
    public EquipManagerLogic manager;

    void OnClick()
    {
        manager.SetForceSlot(gameObject, gameObject.name);
    }
}
