using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's save: static members over PlayerPrefs. Energy, offers and daily things run on
/// real UTC time, as on a phone.
/// </summary>
public class PlayerDataManager
{
    public const int MaxEnergy = 10;

    // Seconds for one energy point to come back.
    public const int EnergySeconds = 600;

    public const int StartCoinsOne = 1500;

    public const int StartCoinsTwo = 20;

    // Results screens since the last full-screen ad (GameEndControl shows one on every third).
    public static int ResultScreenCount;

    // Levels left, by ending or quitting them.
    public static int CounterShootNum;

    // The shop opens on the goggles hint once (thermal tutorial).
    public static bool shopEquip;

    // Set by InitPerformanceParm: random missions come from the level lists in order, as the
    // random animal table is not loaded on the lowest tier.
    public static bool IsLowestPerformance;

    // The region the mission menu last made current.
    public static string LastRegionName = string.Empty;

    // The tutorial levels (truck, shot, thermal).
    public static string TUTORIAL_LEVEL_1 = "Tutorial_1";

    public static string TUTORIAL_LEVEL_2 = "Tutorial_2";

    public static string TUTORIAL_LEVEL_3 = "Tutorial_3";

    // Milliseconds the server clock is ahead of the device clock.
    public static long ServerTimeDeviation;

    // Purchase ids: 0-5 coins, 6-11 gems, 12 newbie pack, 13 hunter pack.
    public static string[] IapItemNames = new string[]
    {
        "money_1", "money_2", "money_3", "money_4", "money_5", "money_6",
        "diamond_1", "diamond_2", "diamond_3", "diamond_4", "diamond_5", "diamond_6",
        "newbie_pack_499", "hunter_pack_999"
    };

    public static int[] BuyMoneyValue = new int[] { 6000, 15600, 36000, 78000, 204000, 480000 };

    public static int[] BuyDiamondValue = new int[] { 50, 130, 300, 650, 1700, 3500 };

    private static bool useAgain;

    public static void Init()
    {
        if (!PlayerPrefs.HasKey("first_start_time"))
        {
            SetTime("first_start_time", DateTime.UtcNow);
            SetDefaultUseWeapon();
            SaveWeaponState(GetCurrentUseTruck(), 1L);
            SaveWeaponState(GetCurrentUseVision(), 1L);
            Save();
        }
        UpdatePlayerEnergy();
    }

    public static void InitPerformanceParm()
    {
        IsLowestPerformance = Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < PerformanceManager.PerformanceLevel.Low;
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    private static DateTime GetTime(string key, DateTime defaultTime)
    {
        long ticks;
        return long.TryParse(PlayerPrefs.GetString(key, string.Empty), out ticks) ? new DateTime(ticks, DateTimeKind.Utc) : defaultTime;
    }

    private static void SetTime(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.Ticks.ToString());
    }

    private static void AddInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + value);
    }

    // Spends one when there is one; false when there was none.
    private static bool UseOne(string key)
    {
        if (PlayerPrefs.GetInt(key, 0) < 1)
        {
            return false;
        }
        AddInt(key, -1);
        return true;
    }

    // ---- Currencies: coins (one) and gems (two). Use*: the new balance, or the shortfall as a
    // negative number with nothing spent.
    public static int GetCurrentCoinsOne()
    {
        return PlayerPrefs.GetInt("coins_one", StartCoinsOne);
    }

    public static int GetCurrentCoinsTwo()
    {
        return PlayerPrefs.GetInt("coins_two", StartCoinsTwo);
    }

    public static void AddCoinsOne(int value)
    {
        PlayerPrefs.SetInt("coins_one", GetCurrentCoinsOne() + value);
    }

    public static void AddConisTwo(int value)
    {
        PlayerPrefs.SetInt("coins_two", GetCurrentCoinsTwo() + value);
    }

    public static int UseCoinsOne(int cost)
    {
        int left = GetCurrentCoinsOne() - cost;
        if (left >= 0)
        {
            PlayerPrefs.SetInt("coins_one", left);
        }
        return left;
    }

    public static int UseCoinsTwo(int cost)
    {
        int left = GetCurrentCoinsTwo() - cost;
        if (left >= 0)
        {
            PlayerPrefs.SetInt("coins_two", left);
        }
        return left;
    }

    // ---- Energy: MaxEnergy points, one back every EnergySeconds of real time while not full.
    // "energy_time" is when the point under way started counting.
    private static DateTime Now
    {
        get { return DateTime.UtcNow.AddMilliseconds(ServerTimeDeviation); }
    }

    public static void UpdatePlayerEnergy()
    {
        int energy = PlayerPrefs.GetInt("player_energy", MaxEnergy);
        if (energy >= MaxEnergy)
        {
            return;
        }
        DateTime now = Now;
        DateTime start = GetTime("energy_time", now);
        int points = Math.Max(0, (int)((now - start).TotalSeconds / EnergySeconds));
        if (start > now || points > 0)
        {
            // A clock set back restarts the point under way.
            PlayerPrefs.SetInt("player_energy", Mathf.Min(MaxEnergy, energy + points));
            SetTime("energy_time", start > now ? now : start.AddSeconds((double)points * EnergySeconds));
        }
    }

    public static int GetPlayerEnergy()
    {
        UpdatePlayerEnergy();
        return PlayerPrefs.GetInt("player_energy", MaxEnergy);
    }

    public static bool isFullEnergy()
    {
        return GetPlayerEnergy() >= MaxEnergy;
    }

    public static void AddFullEnergy()
    {
        PlayerPrefs.SetInt("player_energy", MaxEnergy);
    }

    // True when there is energy for cost; checkOnly spends nothing.
    public static bool UsePlayerEnergy(int cost, bool checkOnly)
    {
        int energy = GetPlayerEnergy();
        if (energy < cost)
        {
            return false;
        }
        if (!checkOnly)
        {
            if (energy >= MaxEnergy)
            {
                SetTime("energy_time", Now);
            }
            PlayerPrefs.SetInt("player_energy", energy - cost);
        }
        return true;
    }

    // Time to the next point in TimeSpan ticks; 0 when full.
    public static long GetNexRecordTimeOk()
    {
        if (isFullEnergy())
        {
            return 0L;
        }
        return Math.Max(0L, (GetTime("energy_time", Now).AddSeconds(EnergySeconds) - Now).Ticks);
    }

    // Seconds until the bar is full; 0 when full.
    public static long GetEnergyFullTimes()
    {
        int missing = MaxEnergy - GetPlayerEnergy();
        if (missing <= 0)
        {
            return 0L;
        }
        return (long)(missing - 1) * EnergySeconds + GetNexRecordTimeOk() / TimeSpan.TicksPerSecond;
    }

    // Back in focus: take the server clock when the platform has one, then catch up on energy.
    public static void UpdateNoChangeTime()
    {
        long serverTime = SingletonDontDestoryUnity<GameManger>.HasInstance ? SingletonDontDestoryUnity<GameManger>.Instance.GetServerTime() : -1L;
        if (serverTime > 0L)
        {
            ServerTimeDeviation = serverTime - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
        UpdatePlayerEnergy();
    }

    // ---- XP: PlayerXpData row level-1 holds the XP from that level to the next and the reward for
    // reaching it.
    public static int GetPlayerLevel()
    {
        return PlayerPrefs.GetInt("player_level", 1);
    }

    private static PlayerXpData GetLevelRow()
    {
        return DataManager.GetPlayerExperienceValue(GetPlayerLevel() - 1);
    }

    public static float GetPlayerLevelProgress()
    {
        int need = GetLevelRow().playerXP;
        return need > 0 ? Mathf.Clamp01((float)PlayerPrefs.GetInt("player_xp", 0) / need) : 1f;
    }

    // Adds XP; true when the player went up at least one level.
    public static bool AddPlayerValue(int value)
    {
        int xp = PlayerPrefs.GetInt("player_xp", 0) + value;
        int level = GetPlayerLevel();
        int need = GetLevelRow().playerXP;
        while (need > 0 && xp >= need)
        {
            xp -= need;
            level++;
            need = DataManager.GetPlayerExperienceValue(level - 1).playerXP;
        }
        PlayerPrefs.SetInt("player_xp", xp);
        bool levelUp = level > GetPlayerLevel();
        PlayerPrefs.SetInt("player_level", level);
        return levelUp;
    }

    public static int GetPlayerLevelupReward()
    {
        return GetLevelRow().levelupReward;
    }

    public static void AddPlayerLevelupReward()
    {
        AddCoinsOne(GetPlayerLevelupReward());
    }

    // ---- Weapons, trucks and goggles. State 0 = not owned; owned = bit 0 set, with the level
    // (0..31) of upgrade part p (0..11) in bits 1 + 5p .. 5 + 5p.
    public static long GetWeaponState(string tableName)
    {
        long state;
        return long.TryParse(PlayerPrefs.GetString("weapon_state_" + tableName, "0"), out state) ? state : 0L;
    }

    public static void SaveWeaponState(string tableName, long state)
    {
        PlayerPrefs.SetString("weapon_state_" + tableName, state.ToString());
    }

    public static int GetUpgrade(long state, int part)
    {
        return (int)((state >> (1 + 5 * part)) & 31L);
    }

    public static long SetUpgrade(long state, int part, int level)
    {
        int shift = 1 + 5 * part;
        return (state & ~(31L << shift)) | ((long)(level & 31) << shift);
    }

    public static string GetDefaultWeapon()
    {
        return "Rifile_1_A";
    }

    // Equips the default weapon, owning it if need be.
    public static void SetDefaultUseWeapon()
    {
        SetCurrentUseWeapon(GetDefaultWeapon());
        if (GetWeaponState(GetDefaultWeapon()) < 1L)
        {
            SaveWeaponState(GetDefaultWeapon(), 1L);
        }
    }

    public static string GetCurrentUseWeapon()
    {
        return PlayerPrefs.GetString("current_use_weapon_", GetDefaultWeapon());
    }

    public static void SetCurrentUseWeapon(string tableName)
    {
        PlayerPrefs.SetString("current_use_weapon_", tableName);
    }

    private static string FirstOfType(WeaponData.WeaponType type)
    {
        List<string> names = DataManager.GetWeaponNameList(type);
        return names != null && names.Count > 0 ? names[0] : string.Empty;
    }

    public static string GetCurrentUseTruck()
    {
        return PlayerPrefs.HasKey("current_use_truck_") ? PlayerPrefs.GetString("current_use_truck_") : FirstOfType(WeaponData.WeaponType.ORV);
    }

    public static void SetCurrentUseTruck(string tableName)
    {
        PlayerPrefs.SetString("current_use_truck_", tableName);
    }

    public static string GetCurrentUseVision()
    {
        return PlayerPrefs.HasKey("current_use_vision_") ? PlayerPrefs.GetString("current_use_vision_") : FirstOfType(WeaponData.WeaponType.TVG);
    }

    public static void SetCurrentUseVision(string tableName)
    {
        PlayerPrefs.SetString("current_use_vision_", tableName);
    }

    // ---- Items: drinks, batteries (coolant) and summoners (revives).
    public static void AddDrink(int count)
    {
        AddInt("drink_count", count);
    }

    public static int GetDrink()
    {
        return PlayerPrefs.GetInt("drink_count", 0);
    }

    public static bool UseDrink()
    {
        return UseOne("drink_count");
    }

    public static void AddBattery(int count)
    {
        AddInt("battery_count", count);
    }

    public static int GetBattery()
    {
        return PlayerPrefs.GetInt("battery_count", 0);
    }

    public static bool UseBattery()
    {
        return UseOne("battery_count");
    }

    public static void AddSummoner(int count)
    {
        AddInt("summoner_count", count);
    }

    public static int GetSummoner()
    {
        return PlayerPrefs.GetInt("summoner_count", 0);
    }

    public static bool UseSummoner()
    {
        return UseOne("summoner_count");
    }

    // The next level load is a revive of the same level (for LevelManager, which clears it).
    public static void SetUseAgain(bool value)
    {
        useAgain = value;
    }

    public static bool GetUseAgain()
    {
        return useAgain;
    }

    // ---- Regions and missions. The first region is always open.
    public static string GetCurrentRegionName()
    {
        return PlayerPrefs.HasKey("current_region") ? PlayerPrefs.GetString("current_region") : DataManager.GetRegionDataList()[0].RegionName;
    }

    public static void SetCurrentRegion(string regionName)
    {
        PlayerPrefs.SetString("current_region", regionName);
    }

    public static bool GetCurrentRegionState(string regionName)
    {
        return regionName == DataManager.GetRegionDataList()[0].RegionName || PlayerPrefs.GetInt("region_open_" + regionName, 0) == 1;
    }

    public static void SetCurrentRegionState(string regionName)
    {
        PlayerPrefs.SetInt("region_open_" + regionName, 1);
    }

    // True once the "next region" tip was offered for this region.
    public static bool GetCurrentRegionTips(string regionName)
    {
        return PlayerPrefs.GetInt("region_tips_" + regionName, 0) == 1;
    }

    public static void SetCurrentRegionTipsOk(string regionName)
    {
        PlayerPrefs.SetInt("region_tips_" + regionName, 1);
    }

    // The mission slot (0..3) chosen in a region; -1 when none yet.
    public static int GetCurrentSelectMission(string regionName)
    {
        return PlayerPrefs.GetInt("select_mission_" + regionName, -1);
    }

    public static void SetCurrentSelectMission(string regionName, int index)
    {
        PlayerPrefs.SetInt("select_mission_" + regionName, index);
    }

    // Levels finished in a list, keyed by region name + mission mode ("DesertLevelMode").
    public static int GetRegionLevelProgress(string regionMode)
    {
        return PlayerPrefs.GetInt("region_progress_" + regionMode, 0);
    }

    public static void AddRegionLevelName(string regionMode)
    {
        AddInt("region_progress_" + regionMode, 1);
    }

    // ---- Tutorials: GetGameHelper() counts the steps done in HelpState order; > 2 = all done.
    public static int GetGameHelper()
    {
        return PlayerPrefs.GetInt("game_helper", 0);
    }

    public static void SetGameHelper(GameHelperManager.HelpState state)
    {
        PlayerPrefs.SetInt("game_helper", Mathf.Max(GetGameHelper(), (int)state + 1));
    }

    // Tips below: true while still to be shown.
    public static bool GetUpgradeHelpTips()
    {
        return PlayerPrefs.GetInt("upgrade_help_tips", 0) == 0;
    }

    public static void SetUpgradeHelpTips()
    {
        PlayerPrefs.SetInt("upgrade_help_tips", 1);
    }

    public static bool GetChangeMissionModeTips()
    {
        return PlayerPrefs.GetInt("change_mission_tips", 0) == 0;
    }

    public static void SaveChangeMissionModeTips()
    {
        PlayerPrefs.SetInt("change_mission_tips", 1);
    }

    public static bool GetHelpAttackState()
    {
        return PlayerPrefs.GetInt("help_attack", 0) == 0;
    }

    public static void SetHelpAttackState()
    {
        PlayerPrefs.SetInt("help_attack", 1);
    }

    public static int GetCurrentTipsIndex()
    {
        return PlayerPrefs.GetInt("tips_index", 0);
    }

    public static void SaveCurrentTipsIndex(int index)
    {
        PlayerPrefs.SetInt("tips_index", index);
    }

    // ---- Settings.
    public static bool ReadMusic()
    {
        return PlayerPrefs.GetInt("music", 1) == 1;
    }

    public static void SaveMusic(bool on)
    {
        PlayerPrefs.SetInt("music", on ? 1 : 0);
    }

    public static bool ReadSound()
    {
        return PlayerPrefs.GetInt("sound", 1) == 1;
    }

    public static void SaveSound(bool on)
    {
        PlayerPrefs.SetInt("sound", on ? 1 : 0);
    }

    // Kind 0 energy full, 1 upgrade finished; off until the player turns it on.
    public static bool ReadNotification(int kind)
    {
        return PlayerPrefs.GetInt("notification_" + kind, 0) == 1;
    }

    public static void SaveNotification(int kind, bool on)
    {
        PlayerPrefs.SetInt("notification_" + kind, on ? 1 : 0);
    }

    // True until the "turn on notifications" question of this kind was asked.
    public static bool ReadNotificationTips(int kind)
    {
        return PlayerPrefs.GetInt("notification_tips_" + kind, 0) == 0;
    }

    public static void SaveNotificationTips(int kind)
    {
        PlayerPrefs.SetInt("notification_tips_" + kind, 1);
    }

    public static int GetRegisterLocalId()
    {
        return PlayerPrefs.GetInt("register_local_id", 0);
    }

    public static void SaveRegisterLocalId(int id)
    {
        PlayerPrefs.SetInt("register_local_id", id);
    }

    // Ads removed by a purchase.
    public static bool ReadAddFree()
    {
        return PlayerPrefs.GetInt("add_free", 0) == 1;
    }

    // ---- Offers.
    // Seven-day bonus: today's day 0..6, -1 when taken today (below -1 would be "offline", which
    // the device clock never is). Missing a day starts again at day 0.
    public static int GetSevenDayReward()
    {
        if (!PlayerPrefs.HasKey("bouns_time"))
        {
            return 0;
        }
        int days = (DateTime.Now.Date - GetTime("bouns_time", DateTime.MinValue).Date).Days;
        if (days <= 0)
        {
            return -1;
        }
        return days == 1 ? (GetBounsCount() + 1) % 7 : 0;
    }

    public static void SaveSevenDayReward()
    {
        int day = GetSevenDayReward();
        if (day >= 0)
        {
            PlayerPrefs.SetInt("bouns_count", day);
            PlayerPrefs.SetString("bouns_time", DateTime.Now.Ticks.ToString());
            Save();
        }
    }

    // The day (0..6) last claimed.
    public static int GetBounsCount()
    {
        return PlayerPrefs.GetInt("bouns_count", 0);
    }

    // The first start (UTC) plus hours: the end of an offer limited to that many hours.
    public static DateTime GetFirstStartGameTime(float hours)
    {
        return GetTime("first_start_time", DateTime.UtcNow).AddHours(hours);
    }

    // True while an offered weapon package is still to be had (the menu shows its button).
    public static bool NeedChangeSpecialOfferState()
    {
        return DataManager.GetPackageDataList().Exists(p => !string.IsNullOrEmpty(p.weaponName));
    }

    // Rating prompt index (0, 1): true while still to be asked; SetShowFiveStarState(i) settles
    // prompts 0..i.
    public static bool GetShowFiveStarState(int index)
    {
        return PlayerPrefs.GetInt("five_star_state", 0) <= index;
    }

    public static void SetShowFiveStarState(int index)
    {
        PlayerPrefs.SetInt("five_star_state", Mathf.Max(PlayerPrefs.GetInt("five_star_state", 0), index + 1));
    }

    // ---- Failures in a row.
    public static void AddGameFaiure()
    {
        AddInt("game_failure", 1);
    }

    public static int GetGameFaiure()
    {
        return PlayerPrefs.GetInt("game_failure", 0);
    }

    public static void RemoveGameFaiure()
    {
        PlayerPrefs.SetInt("game_failure", 0);
    }

    // ---- Upgrades waiting for their time (ImportUpdateManager's list, one string each).
    public static int GetCurrentWeaponUpdateWaitCount()
    {
        return PlayerPrefs.GetInt("weapon_update_count", 0);
    }

    public static void UpdateWeaponWaitCount(int count)
    {
        PlayerPrefs.SetInt("weapon_update_count", count);
    }

    public static string GetCurrentWeaponUpdateStr(int index)
    {
        return PlayerPrefs.GetString("weapon_update_" + index, string.Empty);
    }

    public static void SaveCurrentWeaponUpdateStr(string text, int index)
    {
        PlayerPrefs.SetString("weapon_update_" + index, text);
    }
}
