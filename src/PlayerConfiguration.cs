using System.Collections.Generic;

/// <summary>
/// The player's equipment slots and progress in the zombie-sniper game; GameZomSetting saves it.
/// </summary>
public class PlayerConfiguration
{
    public class EquipSlot
    {
        public string itemId = "";
        // Zero or less: locked.
        public int unlockState;
    }

    // Experience a player level takes.
    private const int LEVEL_EXP = 100;

    public EquipSlot[] itemSlots;
    public EquipSlot grenade = new EquipSlot { unlockState = 1 };
    public EquipSlot rightWeapon = new EquipSlot();
    public EquipSlot bulletProof = new EquipSlot { unlockState = 1 };
    public EquipSlot glove = new EquipSlot { unlockState = 1 };
    public EquipSlot goldenClip = new EquipSlot { unlockState = 1 };
    public EquipSlot goldenBullet = new EquipSlot { unlockState = 1 };
    public float sensitivity = 0.5f;
    public string[] meetZombieTypes = new string[0];
    public bool isRMBPlayer;
    public int completeMissionsCount;
    public int exp;

    // Every slot in the order they are saved.
    public EquipSlot[] allSlots()
    {
        List<EquipSlot> slots = new List<EquipSlot>(itemSlots);
        slots.AddRange(new EquipSlot[] { grenade, rightWeapon, bulletProof, glove, goldenClip, goldenBullet });
        return slots.ToArray();
    }

    // The share of the current player level already earned, 0..1.
    public float GetLevelRate()
    {
        return (float)(exp % LEVEL_EXP) / LEVEL_EXP;
    }
}
