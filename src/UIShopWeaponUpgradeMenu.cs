/*
 * Entering the upgrade state builds the list of upgradeable part slots for the chosen table and
 * picks one. Refresh then runs every frame and redraws the stats, the part, its level and the cost
 * or countdown. ClickUpgrade either charges for the next level and queues a timed delivery, or
 * opens the speed-up dialog for a delivery still waiting. Deliver is the only step that raises a
 * stored part level; SpeedUp calls it for the info kept in speedUpInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The upgrade screen (ShopWeaponUpgradeState). SetState1's second parameter picks the item: 0 or 1
/// the equipped weapon, 2 the equipped goggles, 3 the equipped truck, 4 to 6 the item shown by the
/// shop (MenuUIManager.currentWeaponID); a LevelData first parameter preselects the part that its
/// missed requirement calls for. A bought part level is delivered after deliverySeconds per level
/// (ImportUpdateManager); gems finish it at once through the top menu's speed-up dialog.
/// </summary>
public class UIShopWeaponUpgradeMenu : MonoBehaviour
{
    public UILabel weaponNameLabel;

    public UILabel partNameLabel;

    public UILabel levelLabel;

    public UILabel costLabel;

    public UISprite costIcon;

    public UILabel buttonLabel;

    /// <summary>
    /// "now/max" of damage, stability, power, battery, magazine, damper and spring.
    /// </summary>
    public UILabel[] statLabels;

    public float deliverySeconds = 60f;

    private Vector3 weaponPosition = new Vector3(4.14f, 1.66f, 0.13f);

    private Vector3 weaponRotation = new Vector3(-15f, 0f, 0f);

    private WeaponTableData weaponTable;

    private List<int> parts = new List<int>();

    private int selected;

    private ImportUpdateManager.UpdateWeaponInfo speedUpInfo;

    private void Awake()
    {
        SingletonUnity<MenuUIManager>.Instance.EnterFourParmState += EnterState1;
    }

    private void OnDestroy()
    {
        if (SingletonUnity<MenuUIManager>.HasInstance)
        {
            SingletonUnity<MenuUIManager>.Instance.EnterFourParmState -= EnterState1;
        }
    }

    private void EnterState1(MenuUIManager.UIState state, MenuUIManager.UIState from, object levelParam, object itemParam)
    {
        if (state != MenuUIManager.UIState.ShopWeaponUpgradeState)
        {
            return;
        }
        MenuUIManager menu = SingletonUnity<MenuUIManager>.Instance;
        // A missing or non-int second parameter counts as 0, the equipped weapon.
        int item = itemParam is int ? (int)itemParam : 0;
        // Any value below 2, including negatives, falls through to the equipped weapon.
        string tableName = item >= 4 ? menu.currentWeaponID : item == 2 ? PlayerDataManager.GetCurrentUseVision() : item == 3 ? PlayerDataManager.GetCurrentUseTruck() : PlayerDataManager.GetCurrentUseWeapon();
        weaponTable = DataManager.GetWeaponTableData(tableName);
        parts.Clear();
        // Slots 0 to 11 are scanned in order; parts keeps only those with at least one upgrade
        // level, so selected indexes parts and not the slot number.
        for (int i = 0; i < 12; i++)
        {
            if (weaponTable.GetUpdateWeaponList(i).Count > 0)
            {
                parts.Add(i);
            }
        }
        selected = 0;
        LevelData level = levelParam as LevelData;
        if (level != null)
        {
            LevelRequireManager require = Singleton<LevelRequireManager>.Instance;
            // Goggles and truck pass on only the masked bits of UpdateOtherState; any other item
            // uses the weapon's own requirement state.
            int missed = item == 2 ? require.UpdateOtherState(level) & 16 : item == 3 ? require.UpdateOtherState(level) & 384 : require.UpdateLevelGunState(level);
            // IndexOf gives -1 when the part called for is not in parts, and Max turns that into
            // the first part.
            selected = Mathf.Max(0, parts.IndexOf(DataManager.GotoUpgradeItem(require.GotoItem(missed), weaponTable)));
        }
        // The model is only created when its asset can be loaded; the labels are filled either
        // way.
        if (SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(weaponTable.CurrentData.weaponName))
        {
            menu.ShopCreateWeapon(weaponTable, weaponPosition, weaponRotation, 1f);
        }
        SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
        Refresh();
    }

    public void ClickNextPart()
    {
        // The selection wraps around: with 3 parts, 2 goes to 0.
        selected = parts.Count > 0 ? (selected + 1) % parts.Count : 0;
        Refresh();
    }

    public void ClickPrevPart()
    {
        // Adding parts.Count before the modulo keeps the result non-negative: with 3 parts, 0 goes
        // to 2.
        selected = parts.Count > 0 ? (selected + parts.Count - 1) % parts.Count : 0;
        Refresh();
    }

    /// <summary>
    /// Buys the next level of the selected part, or offers to finish its delivery for gems.
    /// </summary>
    public void ClickUpgrade()
    {
        if (parts.Count == 0)
        {
            return;
        }
        string tableName = weaponTable.BaseData.tableName;
        int slot = parts[selected];
        ImportUpdateManager.UpdateWeaponInfo waiting;
        if (Singleton<ImportUpdateManager>.Instance.isHaveWait(tableName, slot, out waiting))
        {
            // startTime is read as the moment the wait ends, and the seconds left are clamped at
            // 0. The minutes passed on are whole minutes plus one: 90 s gives 2, 120 s gives 3 and
            // 0 s gives 1.
            int seconds = Mathf.Max(0, (int)(waiting.startTime - DateTime.UtcNow).TotalSeconds);
            speedUpInfo = waiting;
            SingletonUnity<UITopMenu>.Instance.ShowSpeedUpTips(SpeedUp, null, waiting.where, (seconds + 60) / 60, seconds);
            return;
        }
        long state = PlayerDataManager.GetWeaponState(tableName);
        int level = PlayerDataManager.GetUpgrade(state, slot);
        // A state below 1, or a part already at its last level, does nothing.
        if (state < 1L || level >= weaponTable.GetUpdateWeaponList(slot).Count)
        {
            return;
        }
        WeaponData next = weaponTable.GetUpdateWeaponData(slot, level + 1);
        // A positive cost is charged in the first currency, otherwise cost2 in the second. A
        // negative result is treated as the shortfall and opens the buy dialog for that currency
        // and amount.
        int left = next.cost > 0 ? PlayerDataManager.UseCoinsOne(next.cost) : PlayerDataManager.UseCoinsTwo(next.cost2);
        if (left < 0)
        {
            SingletonUnity<UITopMenu>.Instance.OpenBuyCoinDialog(next.cost > 0 ? 0 : 1, -left);
            return;
        }
        // The level is not raised here, only queued. The wait grows with the level bought: going
        // from level 2 to 3 takes 3 × 60 = 180 s.
        Singleton<ImportUpdateManager>.Instance.AddWeaponInfo(tableName, next.GetGunDisplayName(), slot, deliverySeconds * (level + 1));
        PlayerDataManager.Save();
        Refresh();
    }

    private void SpeedUp(object gemsLeft)
    {
        Deliver(speedUpInfo);
        Refresh();
    }

    /// <summary>
    /// Raises the part of a delivery (count is the part slot) by one level and ends the wait; a
    /// delivery no longer waiting is ignored.
    /// </summary>
    public static void Deliver(ImportUpdateManager.UpdateWeaponInfo info)
    {
        ImportUpdateManager.UpdateWeaponInfo waiting;
        // This only acts while the manager still holds a wait equal to info for that part, so a
        // delivery that has already been applied is not applied twice.
        if (info == null || !Singleton<ImportUpdateManager>.Instance.isHaveWait(info.weaponName, info.count, out waiting) || waiting != info)
        {
            return;
        }
        long state = PlayerDataManager.GetWeaponState(info.weaponName);
        // The upgrade state is read again here, so the level rises by exactly one from its stored
        // value.
        PlayerDataManager.SaveWeaponState(info.weaponName, PlayerDataManager.SetUpgrade(state, info.count, PlayerDataManager.GetUpgrade(state, info.count) + 1));
        Singleton<ImportUpdateManager>.Instance.DeletaWeaponInfo(info);
        PlayerDataManager.Save();
    }

    private void Update()
    {
        // Keeps the delivery countdown and a delivered part up to date.
        if (weaponTable != null)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        weaponNameLabel.text = weaponTable.CurrentData.GetGunDisplayName();
        float[] now = Stats(weaponTable.CurrentData);
        // Each stat is paired with the table's maximum data to make the "now/max" text.
        float[] max = Stats(weaponTable.GetMaxData());
        for (int i = 0; i < statLabels.Length && i < now.Length; i++)
        {
            // "0.##" shows at most two decimals: 0.5 shows as "0.5" and 12 as "12".
            statLabels[i].text = now[i].ToString("0.##") + "/" + max[i].ToString("0.##");
        }
        if (parts.Count == 0)
        {
            // The chained assignment clears all three labels. With no parts, the upgrade button
            // label is left as it was.
            partNameLabel.text = levelLabel.text = costLabel.text = string.Empty;
            return;
        }
        int slot = parts[selected];
        int count = weaponTable.GetUpdateWeaponList(slot).Count;
        int level = PlayerDataManager.GetUpgrade(PlayerDataManager.GetWeaponState(weaponTable.BaseData.tableName), slot);
        // This names the next level. At the last level it is clamped to count, so a part at 5 of 5
        // shows level 5's data.
        partNameLabel.text = weaponTable.GetUpdateWeaponData(slot, Mathf.Min(level + 1, count)).GetGunDisplayName();
        levelLabel.text = level + "/" + count;
        ImportUpdateManager.UpdateWeaponInfo waiting;
        if (Singleton<ImportUpdateManager>.Instance.isHaveWait(weaponTable.BaseData.tableName, slot, out waiting))
        {
            TimeSpan left = waiting.startTime - DateTime.UtcNow;
            // TotalHours is truncated, so 26 h 5 m 9 s shows as "26:05:09". Once the time has
            // passed, every field clamps to 0 and shows "00:00:00".
            costLabel.text = LocalizationText.GetLocalizeTextByKey("ArrivesIn") + string.Format("{0:D2}:{1:D2}:{2:D2}", Math.Max(0, (int)left.TotalHours), Math.Max(0, left.Minutes), Math.Max(0, left.Seconds));
            costIcon.spriteName = "icon_gem";
            buttonLabel.text = LocalizationText.GetLocalizeTextByKey("BtnSpeedUp");
        }
        else if (level < count)
        {
            WeaponData next = weaponTable.GetUpdateWeaponData(slot, level + 1);
            costLabel.text = (next.cost > 0 ? next.cost : next.cost2).ToString();
            costIcon.spriteName = next.cost > 0 ? "icon_money" : "icon_gem";
            buttonLabel.text = LocalizationText.GetLocalizeTextByKey("BtnUpgrade");
        }
        else
        {
            costLabel.text = string.Empty;
            buttonLabel.text = LocalizationText.GetLocalizeTextByKey("UpgradeFinished");
        }
    }

    private static float[] Stats(WeaponData data)
    {
        // Shake, shock and frequency are shown as 1 minus their value, so a shake of 0.2 shows as
        // 0.8.
        return new float[] { data.damage, 1f - data.Shake, data.maxPower, data.batteryLife, data.magazineCapacity, 1f - data.shock, 1f - data.frequency };
    }
}
