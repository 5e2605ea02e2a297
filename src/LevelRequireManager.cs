using System;

/// <summary>
/// Which of a level's requirements the equipped gear misses, as bits: gun 2 damage, 4 stability
/// (Shake at most requireTypeTwoValue), 8 power, 64 magazine, 32 another weapon needed (requireTypeOne
/// names a WeaponData.WeaponType the gun is not, or no upgrade reaches the values); goggles 16
/// battery; truck 128 damper (shock), 256 spring (frequency). requireTypeThird holding "Mag" makes
/// its value a magazine size, otherwise a power; requireTypeFour names Infrared, Damper or Spring.
/// </summary>
public class LevelRequireManager : Singleton<LevelRequireManager>
{
    /// <summary>
    /// Some requirement of the level last checked is missed.
    /// </summary>
    public bool requireMissed;

    /// <summary>
    /// The weapon type the level asks for when the equipped gun is not one, else empty.
    /// </summary>
    public string missingWeaponType = string.Empty;

    private int gunState;

    public int UpdateLevelGunState(LevelData level)
    {
        WeaponTableData weaponTable = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
        gunState = GetGunState(level, weaponTable);
        missingWeaponType = IsWeaponType(level, weaponTable.BaseData.weaponType) ? string.Empty : level.requireTypeOne;
        requireMissed = gunState != 0;
        return gunState;
    }

    public int UpdateOtherState(LevelData level)
    {
        int state = Check(level, DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseVision()).CurrentData) | Check(level, DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseTruck()).CurrentData);
        requireMissed = (gunState | state) != 0;
        return state;
    }

    /// <summary>
    /// The stat to raise for the first missed bit, as DataManager.GotoUpgradeItem numbers them:
    /// 0 damage, 1 Shake, 2 power, 3 battery, 4 magazine, 5 shock, 6 frequency; -1 for none.
    /// </summary>
    public int GotoItem(int state)
    {
        int[] bits = { 2, 4, 8, 16, 64, 128, 256 };
        for (int i = 0; i < bits.Length; i++)
        {
            if ((state & bits[i]) != 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The gun bits for a weapon as it is now, with 32 when its type is wrong or even its fully
    /// upgraded data misses a value.
    /// </summary>
    public int GetGunState(LevelData level, WeaponTableData weaponTable)
    {
        int state = Check(level, weaponTable.CurrentData);
        if (!IsWeaponType(level, weaponTable.BaseData.weaponType) || Check(level, weaponTable.GetMaxData()) != 0)
        {
            state |= 32;
        }
        return state;
    }

    /// <summary>
    /// The missed bits of one item's data: gun values for a gun, 16 for goggles, 128/256 for a truck.
    /// </summary>
    public int Check(LevelData level, WeaponData data)
    {
        int state = 0;
        if (data.weaponType == WeaponData.WeaponType.TVG)
        {
            if (level.isInfraredRequire && data.batteryLife < level.requireTypeFourValue)
            {
                state |= 16;
            }
        }
        else if (data.weaponType == WeaponData.WeaponType.ORV)
        {
            if (level.isTruckDamperRequire && data.shock > level.requireTypeFourValue)
            {
                state |= 128;
            }
            if (level.isTruckSpringRequire && data.frequency > level.requireTypeFourValue)
            {
                state |= 256;
            }
        }
        else
        {
            if (level.requireTypeOneValue > 0f && data.damage < level.requireTypeOneValue)
            {
                state |= 2;
            }
            if (level.requireTypeTwoValue > 0f && data.Shake > level.requireTypeTwoValue)
            {
                state |= 4;
            }
            if (level.requireTypeThirdValue > 0f && !level.isMagazineRequire && data.maxPower < level.requireTypeThirdValue)
            {
                state |= 8;
            }
            if (level.requireTypeThirdValue > 0f && level.isMagazineRequire && data.magazineCapacity < level.requireTypeThirdValue)
            {
                state |= 64;
            }
        }
        return state;
    }

    /// <summary>
    /// A special variant counts as its base type, and Other takes either special type.
    /// </summary>
    public bool IsWeaponType(LevelData level, WeaponData.WeaponType type)
    {
        WeaponData.WeaponType need;
        if (string.IsNullOrEmpty(level.requireTypeOne) || !Enum.TryParse(level.requireTypeOne, out need) || need == type)
        {
            return true;
        }
        return (need == WeaponData.WeaponType.AssaultRifles || need == WeaponData.WeaponType.Other) && type == WeaponData.WeaponType.AssaultRifles_Special
            || (need == WeaponData.WeaponType.Rifle || need == WeaponData.WeaponType.Other) && type == WeaponData.WeaponType.Rifle_Special;
    }
}
