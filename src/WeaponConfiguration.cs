using System.Collections.Generic;

/// <summary>
/// What the zombie-sniper game sells: weapons, gear, items, bank payments and slot unlocks, with
/// their prices, read from a tab-separated table (field, id, cash, gold, value).
/// </summary>
public class WeaponConfiguration
{
    public class ShopItem
    {
        public string id;
        public Resource resource;
    }

    public class BulletProof : ShopItem
    {
    }

    public class Glove : ShopItem
    {
        // Extra share of headshot gold, 0.2 = 20 % more.
        public float increaseCash;
    }

    public class Payment
    {
        public string sku;
        public bool isAvailable;
        // What the payment credits.
        public Resource resource;
    }

    public class FailRecommendItem
    {
        public bool isItem;
        public ShopItem item;
    }

    public BulletProof[] bulletProofs;
    public Glove[] gloves;
    public ShopItem normalGrenade, highGrenade, burnGrenade;
    public ShopItem healthRecover, timeFreeze, headLargen, zombieAttractTarget;
    public ShopItem goldenClip, goldenBullet;
    public Payment[] payments;
    public UserWeapon[] weapons;
    // A new player's wallet; the unlock prices of the item slots and of the second weapon slot
    // (a slot priced at nothing is open from the start).
    public Resource startResource;
    public Resource[] itemSlotPrices;
    public Resource rightWeaponPrice;
    // What a failed mission recommends, in order.
    public List<FailRecommendItem> failRecommendItems = new List<FailRecommendItem>();

    public WeaponConfiguration(string text)
    {
        List<BulletProof> bulletProofList = new List<BulletProof>();
        List<Glove> gloveList = new List<Glove>();
        List<Payment> paymentList = new List<Payment>();
        List<UserWeapon> weaponList = new List<UserWeapon>();
        List<Resource> slotList = new List<Resource>();
        string[] lines = text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] fields = lines[i].TrimEnd('\r').Split('\t');
            if (fields.Length < 5)
            {
                continue;
            }
            string id = fields[1];
            float value = fields[4].Length > 0 ? float.Parse(fields[4], System.Globalization.CultureInfo.InvariantCulture) : 0;
            Resource resource = new Resource { cash = int.Parse(fields[2]), gold = int.Parse(fields[3]) };
            switch (fields[0])
            {
                case "start": startResource = resource; break;
                case "itemSlots": slotList.Add(resource); break;
                case "rightWeapon": rightWeaponPrice = resource; break;
                case "weapons": weaponList.Add(new UserWeapon { id = id, maxLevel = (int)value, resource = resource }); break;
                case "bulletProofs": bulletProofList.Add(new BulletProof { id = id, resource = resource }); break;
                case "gloves": gloveList.Add(new Glove { id = id, resource = resource, increaseCash = value }); break;
                case "payments": paymentList.Add(new Payment { sku = id, resource = resource, isAvailable = value != 0 }); break;
                // Named by the field of an item (value 1, bought in packs) or of gear (value 0), listed after it.
                case "failRecommendItems": failRecommendItems.Add(new FailRecommendItem { isItem = value != 0, item = (ShopItem)GetType().GetField(id).GetValue(this) }); break;
                // The single items are named by their field: normalGrenade, timeFreeze, goldenClip ...
                default: GetType().GetField(fields[0]).SetValue(this, new ShopItem { id = id, resource = resource }); break;
            }
        }
        bulletProofs = bulletProofList.ToArray();
        gloves = gloveList.ToArray();
        payments = paymentList.ToArray();
        weapons = weaponList.ToArray();
        itemSlotPrices = slotList.ToArray();
    }
}
