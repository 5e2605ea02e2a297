using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One item of the WeaponData table with its upgrade parts. Base rows have updatePart -1 (an empty
/// cell); an upgrade row carries its item's tableName and a part index 0..11 and must come after
/// the item's base row; the rows of one part are its levels 1, 2, ... in file order. Upgrade rows
/// count only when the base row has isNeedUpdatePart.
/// </summary>
public class WeaponTableData
{
    public const int PartCount = 12;

    private readonly WeaponData baseData;

    private readonly List<WeaponData>[] updateLists = new List<WeaponData>[PartCount];

    private WeaponData currentData;

    private long currentState;

    public WeaponTableData(WeaponData baseData)
    {
        this.baseData = baseData;
        for (int i = 0; i < PartCount; i++)
        {
            updateLists[i] = new List<WeaponData>();
        }
    }

    public WeaponData BaseData
    {
        get { return baseData; }
    }

    /// <summary>
    /// The base row with the part levels that the player's saved state of this item holds.
    /// </summary>
    public WeaponData CurrentData
    {
        get
        {
            long state = PlayerDataManager.GetWeaponState(baseData.tableName);
            if (currentData == null || state != currentState)
            {
                currentState = state;
                currentData = Build(part => PlayerDataManager.GetUpgrade(state, part));
            }
            return currentData;
        }
    }

    public List<WeaponData> GetUpdateWeaponList(int part)
    {
        return updateLists[part];
    }

    /// <summary>
    /// The row of level 1..count of the part, or null outside that range.
    /// </summary>
    public WeaponData GetUpdateWeaponData(int part, int level)
    {
        List<WeaponData> list = updateLists[part];
        return level >= 1 && level <= list.Count ? list[level - 1] : null;
    }

    /// <summary>
    /// The item with every part at its last level.
    /// </summary>
    public WeaponData GetMaxData()
    {
        return Build(part => updateLists[part].Count);
    }

    private WeaponData Build(Func<int, int> levelOf)
    {
        List<WeaponData> parts = new List<WeaponData>();
        for (int i = 0; i < PartCount; i++)
        {
            int level = Mathf.Min(levelOf(i), updateLists[i].Count);
            for (int j = 0; j < level; j++)
            {
                parts.Add(updateLists[i][j]);
            }
        }
        return baseData.AddParts(parts);
    }

    /// <summary>
    /// Groups the table's rows into items keyed by tableName, and lists the item names of each
    /// type in file order (an empty list for a type without items).
    /// </summary>
    public static Dictionary<string, WeaponTableData> GetAllTables(List<WeaponData> list, out Dictionary<WeaponData.WeaponType, List<string>> namesByType)
    {
        Dictionary<string, WeaponTableData> tables = new Dictionary<string, WeaponTableData>();
        namesByType = new Dictionary<WeaponData.WeaponType, List<string>>();
        foreach (WeaponData.WeaponType type in Enum.GetValues(typeof(WeaponData.WeaponType)))
        {
            namesByType.Add(type, new List<string>());
        }
        for (int i = 0; i < list.Count; i++)
        {
            WeaponData data = list[i];
            WeaponTableData table;
            if (data.updatePart < 0 && !tables.ContainsKey(data.tableName))
            {
                tables.Add(data.tableName, new WeaponTableData(data));
                namesByType[data.weaponType].Add(data.tableName);
            }
            else if (data.updatePart >= 0 && data.updatePart < PartCount && tables.TryGetValue(data.tableName, out table))
            {
                if (table.baseData.isNeedUpdatePart)
                {
                    table.updateLists[data.updatePart].Add(data);
                }
            }
            else
            {
                Debug.LogError("WeaponData row skipped: " + data.tableName);
            }
        }
        return tables;
    }
}
