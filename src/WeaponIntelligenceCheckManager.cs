using System;

/// <summary>
/// Suggests another weapon (or goggles, or truck) for a level the equipped one cannot take on:
/// WeaponClass is its class and WeaponIndex its place in the class list, as the shop screen takes them,
/// and WeaponName its table name (empty when nothing fits: the class and place are then those of
/// the item checked).
/// </summary>
public class WeaponIntelligenceCheckManager : Singleton<WeaponIntelligenceCheckManager>
{
    private int weaponClass;

    private int weaponIndex;

    private string weaponName = string.Empty;

    public int WeaponClass
    {
        get { return weaponClass; }
    }

    public int WeaponIndex
    {
        get { return weaponIndex; }
    }

    public string WeaponName
    {
        get { return weaponName; }
    }

    /// <summary>
    /// True when even the fully upgraded item misses the level and another one (owned first) fits
    /// once upgraded.
    /// </summary>
    public bool CheckNeedChangeWeapon(LevelData level, WeaponTableData weaponTable)
    {
        bool found = Find(level, weaponTable, true);
        return found && !Fits(level, weaponTable, true);
    }

    /// <summary>
    /// Prefers an owned item that fits the level as it is, to equip at once; otherwise as
    /// CheckNeedChangeWeapon.
    /// </summary>
    public bool CheckNeedChangeWeaponNoUpgrade(LevelData level, WeaponTableData weaponTable)
    {
        return Find(level, weaponTable, false) || CheckNeedChangeWeapon(level, weaponTable);
    }

    private bool Fits(LevelData level, WeaponTableData weaponTable, bool upgraded)
    {
        LevelRequireManager require = Singleton<LevelRequireManager>.Instance;
        WeaponData.WeaponType type = weaponTable.BaseData.weaponType;
        bool typeOk = type == WeaponData.WeaponType.TVG || type == WeaponData.WeaponType.ORV || require.IsWeaponType(level, type);
        return typeOk && require.Check(level, upgraded ? weaponTable.GetMaxData() : weaponTable.CurrentData) == 0;
    }

    private bool Find(LevelData level, WeaponTableData current, bool upgraded)
    {
        WeaponData.WeaponType kind = current.BaseData.weaponType;
        Set(current.BaseData.tableName, kind);
        weaponName = string.Empty;
        string first = null;
        WeaponData.WeaponType firstType = kind;
        foreach (WeaponData.WeaponType type in Enum.GetValues(typeof(WeaponData.WeaponType)))
        {
            // Guns are searched among guns, goggles among goggles, trucks among trucks.
            if (type != kind && (IsGear(type) || IsGear(kind)))
            {
                continue;
            }
            foreach (string name in DataManager.GetWeaponNameList(type))
            {
                if (!Fits(level, DataManager.GetWeaponTableData(name), upgraded))
                {
                    continue;
                }
                if (PlayerDataManager.GetWeaponState(name) > 0L)
                {
                    Set(name, type);
                    return true;
                }
                if (upgraded && first == null)
                {
                    first = name;
                    firstType = type;
                }
            }
        }
        if (first != null)
        {
            Set(first, firstType);
        }
        return first != null;
    }

    private static bool IsGear(WeaponData.WeaponType type)
    {
        return type == WeaponData.WeaponType.TVG || type == WeaponData.WeaponType.ORV;
    }

    private void Set(string name, WeaponData.WeaponType type)
    {
        weaponName = name;
        weaponClass = (int)type;
        weaponIndex = DataManager.GetWeaponNameList(type).IndexOf(name);
    }
}
