using UnityEngine;

/// <summary>
/// The HUD of a story stage: kill count, time, the protected NPC's health, kill streaks, headshot
/// gold, newly met zombie types, and the item slots holding what the player equipped.
/// </summary>
public class SnipUIManager : MonoBehaviour, IUIItemSlotCallback
{
    public IStoryController storyController;
    public PlayerPropsManager playerPropsManager;
    public CrossHairManager crossHairManager;
    // Shakes the ammo label (SnipUIAmmoShake) while set; an inspector value, set by no code.
    public bool showLuckAmmo;
    public GameObject killPanel;
    public GameObject timePanel;
    public GameObject protectPanel;
    public UILabel killNumLabel;
    public UILabel timeLabel;
    public UISlider hpSlider;
    public UILabel killStreakLabel;
    public UILabel headShotLabel;
    public UILabel newZombieLabel;
    public SnipUIItemSlot[] itemSlots;

    void Start()
    {
        GameZomSetting setting = GameZomSetting.GetInstance();
        for (int i = 0; i < itemSlots.Length && i < setting.playerConfiguration.itemSlots.Length; i++)
        {
            string id = setting.playerConfiguration.itemSlots[i].itemId;
            WeaponConfiguration c = setting.weaponConfiguration;
            itemSlots[i].item = System.Array.Find(new WeaponConfiguration.ShopItem[] { c.healthRecover, c.timeFreeze, c.headLargen, c.zombieAttractTarget }, item => item.id == id);
            itemSlots[i].itemEable = itemSlots[i].item != null && setting.getPackItemNum(id) > 0;
            itemSlots[i].iUIItemSlotCallback = this;
            itemSlots[i].updateData();
        }
    }

    public void setStoryType(SFSM_Sniper_Zombie.StoryType storyType, SFSM_Sniper_Zombie.StoryEnemyType storyEnemyType)
    {
        killPanel.SetActive(storyType == SFSM_Sniper_Zombie.StoryType.Kill);
        timePanel.SetActive(storyType == SFSM_Sniper_Zombie.StoryType.Time);
        protectPanel.SetActive(storyEnemyType == SFSM_Sniper_Zombie.StoryEnemyType.Protect);
    }

    public void OnUpdateKillNum(int num, int sum)
    {
        killNumLabel.text = num + "/" + sum;
    }

    public void OnUpdateTime(float time)
    {
        timeLabel.text = Mathf.CeilToInt(time).ToString();
    }

    // The health of the protected NPC (hitPoints -1) as a share.
    public void OnUpdateHp(float rate, int hitPoints)
    {
        hpSlider.value = rate;
    }

    public void OnUpdateKillStreak(int num)
    {
        killStreakLabel.text = "x" + num;
    }

    public void ShowHeadShot(int gold)
    {
        headShotLabel.text = "+" + gold;
    }

    public void ShowNewZombieTypeController(string[] types)
    {
        newZombieLabel.text = string.Join(", ", types);
    }

    // Uses up one of the item; its slots go off with the last one.
    public void OnUserItem(WeaponConfiguration.ShopItem item)
    {
        GameZomSetting setting = GameZomSetting.GetInstance();
        if (setting.usePackItem(item.id) && setting.getPackItemNum(item.id) <= 0)
        {
            foreach (SnipUIItemSlot slot in itemSlots)
            {
                slot.itemEable = slot.itemEable && slot.item != item;
            }
        }
    }
}
