using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One row of the WeaponData table: a weapon, truck (ORV) or goggles (TVG) with its base stats, or
/// one level of an upgrade part of such an item (updatePart 0..11, see WeaponTableData). An upgrade
/// row's stats are what that level adds; its weaponName names the part and cost/cost2 price it.
/// </summary>
[Obfuscation(Exclude = true)]
public class WeaponData
{
    /// <summary>
    /// The value is the shop category (UIShopMenu passes 0..6; 4 is TVG).
    /// </summary>
    public enum WeaponType
    {
        AssaultRifles,
        AssaultRifles_Special,
        Rifle,
        Rifle_Special,
        TVG,
        ORV,
        Shotgun,
        Other
    }

    public enum MagazineType
    {
        Internal,
        External
    }

    // The key that PlayerPrefs, levels and packages use; upgrade rows repeat their item's key.
    public string tableName;
    // Asset (bundle) name and localization key of the display name.
    public string weaponName;
    public string weaponfireName;
    public WeaponType weaponType;
    public Sight.SightType sightType;
    public MagazineType magazinType;
    public int updatePart = -1;
    public bool isNeedUpdatePart;

    public float damage;
    public float maxDamage;
    public float Shake;
    public float shock;
    public float frequency;
    public float maxPower;
    public float batteryLife;
    public int magazineCapacity;
    public float Quality;
    public float loadLoopTime;
    public float rechamberTime;
    public float loadSpeed;
    public float loadStartTime;
    public float loadEndTime;
    public float PutOnTime;
    public int numsShot = 1;

    public int cost;
    public int cost2;
    public int discountType = -1;
    public float discountAmount = 1f;

    // Localization keys of the feature words, separated by '#'.
    public string description = string.Empty;
    // Localization key of the regions the item suits (Advanced, Expert, All).
    public string rankRegion = string.Empty;

    public string DisplayDescription
    {
        get
        {
            string[] keys = description.Split('#');
            for (int i = 0; i < keys.Length; i++)
            {
                keys[i] = LocalizationText.GetLocalizeTextByKey(keys[i].Trim());
            }
            return string.Join(", ", keys);
        }
    }

    public string RankRegionStr
    {
        get { return LocalizationText.GetLocalizeTextByKey("ModeFit") + LocalizationText.GetLocalizeTextByKey(rankRegion); }
    }

    public string GetGunDisplayName()
    {
        return LocalizationText.GetLocalizeTextByKey(weaponName, weaponName);
    }

    /// <summary>
    /// A copy of this row with the stats of the given upgrade rows added.
    /// </summary>
    public WeaponData AddParts(List<WeaponData> parts)
    {
        WeaponData data = (WeaponData)MemberwiseClone();
        for (int i = 0; i < parts.Count; i++)
        {
            WeaponData part = parts[i];
            data.damage += part.damage;
            data.maxDamage += part.maxDamage;
            data.Shake += part.Shake;
            data.shock += part.shock;
            data.frequency += part.frequency;
            data.maxPower += part.maxPower;
            data.batteryLife += part.batteryLife;
            data.magazineCapacity += part.magazineCapacity;
            data.Quality += part.Quality;
            data.loadLoopTime += part.loadLoopTime;
            data.rechamberTime += part.rechamberTime;
            data.loadSpeed += part.loadSpeed;
            data.loadStartTime += part.loadStartTime;
            data.loadEndTime += part.loadEndTime;
            data.PutOnTime += part.PutOnTime;
        }
        return data;
    }
}
