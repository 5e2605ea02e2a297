using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Configuration and saved state of the zombie-sniper game: what is sold (WeaponConfiguration), the
/// words, the missions, and the player's wallet, weapons, items and equipment kept in PlayerPrefs.
/// It lives on an object kept between scenes, so that a store can call OnPaySuccess on it.
/// </summary>
public class GameZomSetting : MonoBehaviour
{
    public const string RES_TEXT_ZOMBIE_MISSION = "Zombie/Missions";
    private const string RES_TEXT_CONFIGURATION = "Zombie/Configuration";
    private const string RES_TEXT_WORDS = "Zombie/Words";
    // Every PlayerPrefs key of this game starts with it.
    private const string KEY = "zom_";

    public enum BANK_SOURCE
    {
        TOPBAR,
        LUCK_OF_MONEY
    }

    public BANK_SOURCE bankSource;
    public WeaponConfiguration weaponConfiguration;
    public PlayerConfiguration playerConfiguration;
    public WordManager wordManager;
    public StaticMissionContent staticMissionContent;
    // The player's cash and gold.
    public Resource resource;
    private UserWeapon _mainWeapon;
    private UserWeapon _secondWeapon;
    public bool isTutorialsOver;
    public bool notShowFirstPurchaseBonusThisSession = true;
    // Items and gear owned, by id: items in numbers, gear 1.
    private Dictionary<string, int> packItems = new Dictionary<string, int>();

    // The weapons in hand, saved as soon as the equipment screen sets them.
    public UserWeapon mainWeapon
    {
        get { return _mainWeapon; }
        set { _mainWeapon = value; save(); }
    }

    public UserWeapon secondWeapon
    {
        get { return _secondWeapon; }
        set { _secondWeapon = value; save(); }
    }

    public UserWeapon[] weapons
    {
        get { return weaponConfiguration.weapons; }
    }

    private static GameZomSetting instance;

    public static GameZomSetting GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("GameZomSetting");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<GameZomSetting>();
            instance.load();
        }
        return instance;
    }

    private static string text(string path)
    {
        return ((TextAsset)Resources.Load(path, typeof(TextAsset))).text;
    }

    private void load()
    {
        weaponConfiguration = new WeaponConfiguration(text(RES_TEXT_CONFIGURATION));
        wordManager = new WordManager(text(RES_TEXT_WORDS));
        staticMissionContent = new StaticMissionContent(this);
        if (!PlayerPrefs.HasKey(KEY + "gold"))
        {
            reset();
            return;
        }
        playerConfiguration = newPlayerConfiguration();
        resource = new Resource { cash = PlayerPrefs.GetInt(KEY + "cash"), gold = PlayerPrefs.GetInt(KEY + "gold") };
        Dictionary<string, string> levels = pairs(PlayerPrefs.GetString(KEY + "weapons"));
        foreach (UserWeapon w in weapons)
        {
            w.level = int.Parse(levels.GetValueOrDefault(w.id, "0"));
        }
        _mainWeapon = weaponWithId(PlayerPrefs.GetString(KEY + "main"));
        _secondWeapon = weaponWithId(PlayerPrefs.GetString(KEY + "second"));
        foreach (KeyValuePair<string, string> p in pairs(PlayerPrefs.GetString(KEY + "packs")))
        {
            packItems[p.Key] = int.Parse(p.Value);
        }
        string[] slots = PlayerPrefs.GetString(KEY + "slots").Split(',');
        PlayerConfiguration.EquipSlot[] all = playerConfiguration.allSlots();
        for (int i = 0; i < all.Length && i < slots.Length; i++)
        {
            string[] s = slots[i].Split(':');
            all[i].itemId = s[0];
            all[i].unlockState = int.Parse(s[1]);
        }
        string meet = PlayerPrefs.GetString(KEY + "meet");
        playerConfiguration.meetZombieTypes = meet.Length > 0 ? meet.Split(',') : new string[0];
        playerConfiguration.sensitivity = float.Parse(PlayerPrefs.GetString(KEY + "sensitivity"), CultureInfo.InvariantCulture);
        playerConfiguration.isRMBPlayer = PlayerPrefs.GetInt(KEY + "rmb") == 1;
        playerConfiguration.completeMissionsCount = PlayerPrefs.GetInt(KEY + "missions");
        playerConfiguration.exp = PlayerPrefs.GetInt(KEY + "exp");
        isTutorialsOver = PlayerPrefs.GetInt(KEY + "tutorials") == 1;
    }

    // "a:1,b:2" read into a map.
    private static Dictionary<string, string> pairs(string s)
    {
        return s.Split(',').Select(p => p.Split(':')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
    }

    private PlayerConfiguration newPlayerConfiguration()
    {
        PlayerConfiguration c = new PlayerConfiguration();
        c.itemSlots = weaponConfiguration.itemSlotPrices.Select(p => new PlayerConfiguration.EquipSlot { unlockState = isFree(p) ? 1 : 0 }).ToArray();
        c.rightWeapon.unlockState = isFree(weaponConfiguration.rightWeaponPrice) ? 1 : 0;
        return c;
    }

    private static bool isFree(Resource r)
    {
        return r.cash <= 0 && r.gold <= 0;
    }

    private UserWeapon weaponWithId(string id)
    {
        return weapons.FirstOrDefault(w => w.id == id);
    }

    public void save()
    {
        PlayerPrefs.SetInt(KEY + "cash", resource.cash);
        PlayerPrefs.SetInt(KEY + "gold", resource.gold);
        PlayerPrefs.SetString(KEY + "weapons", string.Join(",", weapons.Select(w => w.id + ":" + w.level)));
        PlayerPrefs.SetString(KEY + "main", mainWeapon == null ? "" : mainWeapon.id);
        PlayerPrefs.SetString(KEY + "second", secondWeapon == null ? "" : secondWeapon.id);
        PlayerPrefs.SetString(KEY + "packs", string.Join(",", packItems.Select(p => p.Key + ":" + p.Value)));
        PlayerPrefs.SetString(KEY + "slots", string.Join(",", playerConfiguration.allSlots().Select(s => s.itemId + ":" + s.unlockState)));
        PlayerPrefs.SetString(KEY + "meet", string.Join(",", playerConfiguration.meetZombieTypes));
        PlayerPrefs.SetString(KEY + "sensitivity", playerConfiguration.sensitivity.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt(KEY + "rmb", playerConfiguration.isRMBPlayer ? 1 : 0);
        PlayerPrefs.SetInt(KEY + "missions", playerConfiguration.completeMissionsCount);
        PlayerPrefs.SetInt(KEY + "exp", playerConfiguration.exp);
        PlayerPrefs.SetInt(KEY + "tutorials", isTutorialsOver ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A new player: the starting wallet, the free weapons (the first one in hand), the free slots
    /// open, nothing else owned; saved at once.
    /// </summary>
    public void reset()
    {
        playerConfiguration = newPlayerConfiguration();
        resource = new Resource { cash = weaponConfiguration.startResource.cash, gold = weaponConfiguration.startResource.gold };
        foreach (UserWeapon w in weapons)
        {
            w.level = isFree(w.resource) ? 1 : 0;
        }
        _mainWeapon = weapons.FirstOrDefault(w => w.level > 0);
        _secondWeapon = null;
        packItems.Clear();
        isTutorialsOver = false;
        save();
    }

    public int getPackItemNum(string id)
    {
        int num;
        return packItems.TryGetValue(id, out num) ? num : 0;
    }

    // Takes one of an owned item; false when there is none.
    public bool usePackItem(string id)
    {
        if (getPackItemNum(id) <= 0)
        {
            return false;
        }
        packItems[id]--;
        save();
        return true;
    }

    public WeaponConfiguration.BulletProof bulletProofWithId(string id)
    {
        return weaponConfiguration.bulletProofs.FirstOrDefault(b => b.id == id);
    }

    public WeaponConfiguration.Glove gloveWithId(string id)
    {
        return weaponConfiguration.gloves.FirstOrDefault(g => g.id == id);
    }

    /// <summary>
    /// Takes the price from the wallet (the caller saves); false, taking nothing, when either
    /// currency is short.
    /// </summary>
    public bool pay(Resource price)
    {
        if (resource.cash < price.cash || resource.gold < price.gold)
        {
            return false;
        }
        resource.cash -= price.cash;
        resource.gold -= price.gold;
        return true;
    }

    public bool buyItems(WeaponConfiguration.ShopItem item, int num)
    {
        if (!pay(item.resource * num))
        {
            return false;
        }
        packItems[item.id] = getPackItemNum(item.id) + num;
        save();
        return true;
    }

    // Gear (vests, gloves, the golden clip and bullet) is owned once, and paid once; false when it
    // cannot be afforded.
    public bool buyCharacter(WeaponConfiguration.ShopItem item)
    {
        if (getPackItemNum(item.id) <= 0 && !pay(item.resource))
        {
            return false;
        }
        packItems[item.id] = 1;
        save();
        return true;
    }

    // A bought weapon starts at level 1.
    public bool buyWeapon(UserWeapon weapon)
    {
        if (weapon.level <= 0 && !pay(weapon.resource))
        {
            return false;
        }
        weapon.level = Mathf.Max(1, weapon.level);
        save();
        return true;
    }

    // Puts the gear into the slot of its kind.
    public void equipCharacter(WeaponConfiguration.ShopItem item)
    {
        PlayerConfiguration.EquipSlot slot = item is WeaponConfiguration.BulletProof ? playerConfiguration.bulletProof
            : item is WeaponConfiguration.Glove ? playerConfiguration.glove
            : item == weaponConfiguration.goldenClip ? playerConfiguration.goldenClip : playerConfiguration.goldenBullet;
        slot.itemId = item.id;
        save();
    }

    // Equips gear only when the player owns it.
    public void tryEquipCharacter(WeaponConfiguration.ShopItem item)
    {
        if (getPackItemNum(item.id) > 0)
        {
            equipCharacter(item);
        }
    }

    public void equipGrenade(WeaponConfiguration.ShopItem item)
    {
        playerConfiguration.grenade.itemId = item.id;
        save();
    }

    public void equipItem(WeaponConfiguration.ShopItem item, int slot)
    {
        playerConfiguration.itemSlots[slot].itemId = item.id;
        save();
    }

    public void addGold(int gold)
    {
        resource.gold += gold;
    }

    public void purchaseSingleResource(Resource r)
    {
        resource.cash += r.cash;
        resource.gold += r.gold;
        save();
    }

    /// <summary>
    /// What the store calls once a bank payment went through: credits what the payment gives and
    /// marks the player as a paying one.
    /// </summary>
    public void OnPaySuccess(string sku)
    {
        WeaponConfiguration.Payment payment = weaponConfiguration.payments.FirstOrDefault(p => p.sku == sku);
        if (payment == null)
        {
            Debug.LogError("OnPaySuccess: no payment " + sku);
            return;
        }
        playerConfiguration.isRMBPlayer = true;
        purchaseSingleResource(payment.resource);
        if (ShopManagerLogic.GetInstance() != null)
        {
            ShopManagerLogic.GetInstance().OnPaySuccess();
        }
    }
}
