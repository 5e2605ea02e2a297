/*
 * Loads the game's static data tables through DataReader in InitData and keeps them in static
 * fields that the static getters read. While loading, it trims or adjusts levels, animals,
 * weapons, achievements and tips to suit the device's PerformanceManager level. InitData has to
 * run before any getter that reads levelDataByRegion, weaponTables, regionDataList or
 * dynamicLoadPaths, because those fields start out null; IsDataInitialized stops a second load.
 * Some getters also change state: the package getters prune packageDataList first, and GetTipsData
 * moves the tips index saved through PlayerDataManager. testValue replays levels, choosing
 * upgrades with GotoUpgradeItem, and appends one CSV row per level through SaveTxt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataManager : SingletonDontDestoryUnity<DataManager>
{
	/// <summary>
	/// Loaded in InitData from "BodyData" and searched one entry at a time by GetBodyData.
	/// </summary>
	private static List<BodyData> bodyDataList = new List<BodyData>();

	private static List<LevelData> levelDataList = new List<LevelData>();

	private static List<PackageData> packageDataList = new List<PackageData>();

	private static List<PlayerXpData> playerXpDataList = new List<PlayerXpData>();

	private static List<AchievementData> achievementDataList = new List<AchievementData>();

	private static List<TipsData> tipsDataList = new List<TipsData>();

	private static Dictionary<string, LevelData> levelDataTable = new Dictionary<string, LevelData>();

	private static Dictionary<string, AnimalData> animalDataTable = new Dictionary<string, AnimalData>();

	private static Dictionary<string, WeaponAudioData> weaponAudioTable = new Dictionary<string, WeaponAudioData>();

	private static Dictionary<string, AnimalAudioData> animalAudioTable = new Dictionary<string, AnimalAudioData>();

	/// <summary>
	/// Set in InitData when the device ranks below minPerformanceLevel. When true, animal
	/// attackChance becomes -1, RandomAnimData is not loaded, and every weapon gets
	/// isNeedUpdatePart false.
	/// </summary>
	private static bool isLowPerformance = false;

	private static bool isDataInitialized;

	/// <summary>
	/// Maps region name to mission mode to levels, built by WrapLevelDataTable in load order. It is
	/// null until InitData runs, and stays null if the loaded level list is empty.
	/// </summary>
	private static Dictionary<string, Dictionary<LevelData.MissionMode, List<LevelData>>> levelDataByRegion;

	private static Dictionary<string, WeaponTableData> weaponTables;

	/// <summary>
	/// Filled through the out parameter of WeaponTableData.GetAllTables; GetWeaponNameList indexes
	/// it directly.
	/// </summary>
	private static Dictionary<WeaponData.WeaponType, List<string>> weaponNamesByType;

	/// <summary>
	/// Loaded only when isLowPerformance is false; otherwise it keeps its null default.
	/// </summary>
	private static Dictionary<string, List<RandomAnimData>> randomAnimTable;

	private static Dictionary<string, List<string>> regionResourceTable;

	/// <summary>
	/// Assigned through the out parameter of LoadRegionResources. RegionPerformaceCheck can shrink
	/// it afterwards.
	/// </summary>
	private static List<RegionData> regionDataList;

	private static Dictionary<string, List<string>> dynamicLoadPaths;

	/// <summary>
	/// Public, so Unity serializes it per instance. InitData treats a device whose current level
	/// ranks below this value as low performance.
	/// </summary>
	public PerformanceManager.PerformanceLevel minPerformanceLevel = PerformanceManager.PerformanceLevel.Low;

	public static bool IsDataInitialized
	{
		get
		{
			return isDataInitialized;
		}
		set
		{
			isDataInitialized = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public static void FilterAchieveMentData(List<AchievementData> list)
	{
		// Only Lowest devices lose these two achievement types. The index moves forward only when
		// nothing was removed, so the element shifted into the gap is still checked.
		if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Lowest)
		{
			int index = 0;
			while (index < list.Count)
			{
				if (list[index].achievementType == AchievementData.AchievementType.ANIMAL_ORGAN_COUNT || list[index].achievementType == AchievementData.AchievementType.ITEM_BATTERY)
				{
					list.RemoveAt(index);
				}
				else
				{
					index++;
				}
			}
		}
	}

	public static void FilterTipsData(List<TipsData> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list[i].Content = list[i].Content.Replace('#', ',');
		}
		if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Lowest)
		{
			int index = 0;
			while (index < list.Count)
			{
				// On Lowest, only tips with isYable set are kept.
				if (!list[index].isYable)
				{
					list.RemoveAt(index);
				}
				else
				{
					index++;
				}
			}
		}
	}

	public static List<AchievementData> GetAchievementList()
	{
		return achievementDataList;
	}

	public static AnimalAudioData GetAnimalAudioData(string name)
	{
		return DataReader.GetTableRow(animalAudioTable, name);
	}

	public static AnimalData GetAnimData(string name)
	{
		return DataReader.GetTableRow(animalDataTable, name);
	}

	/// <summary>
	/// Returns the first entry whose BodyName compares equal under string.CompareTo, or null when
	/// none matches.
	/// </summary>
	public static BodyData GetBodyData(string bodyName)
	{
		int index = 0;
		for (index = 0; index < bodyDataList.Count; index++)
		{
			if (bodyDataList[index].BodyName.CompareTo(bodyName) == 0)
			{
				return bodyDataList[index];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns null for an unknown key. dynamicLoadPaths must already be loaded by InitData.
	/// </summary>
	public static List<string> GetDynamicLoadList(string key)
	{
		List<string> value = null;
		if (dynamicLoadPaths.TryGetValue(key, out value))
		{
			return value;
		}
		return null;
	}

	public static LevelData GetLevelData(string levelName)
	{
		return DataReader.GetTableRow(levelDataTable, levelName);
	}

	/// <summary>
	/// Searches only the region and mode list from GetLevelDataList and returns the first level
	/// with that LevelName. It returns null when the region, mode or name is absent.
	/// </summary>
	public static LevelData GetLevelData(string levelName, LevelData.MissionMode missionMode, string regionName)
	{
		List<LevelData> levelDataList = GetLevelDataList(regionName, missionMode);
		if (levelDataList != null)
		{
			for (int i = 0; i < levelDataList.Count; i++)
			{
				if (levelDataList[i].LevelName == levelName)
				{
					return levelDataList[i];
				}
			}
		}
		return null;
	}

	public static List<LevelData> GetLevelDataList()
	{
		return levelDataList;
	}

	/// <summary>
	/// Every miss becomes null, including an existing but empty list, so callers need a single null
	/// check.
	/// </summary>
	public static List<LevelData> GetLevelDataList(string regionName, LevelData.MissionMode missionMode)
	{
		List<LevelData> levelList = null;
		Dictionary<LevelData.MissionMode, List<LevelData>> modeTable;
		if (levelDataByRegion.TryGetValue(regionName, out modeTable))
		{
			if (modeTable != null)
			{
				if (modeTable.TryGetValue(missionMode, out levelList))
				{
					if (levelList.Count != 0)
					{
						return levelList;
					}
					return null;
				}
				return null;
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// The returned object is the static list itself, pruned just before by UpdatePackDataList.
	/// </summary>
	public static List<PackageData> GetPackageDataList()
	{
		UpdatePackDataList();
		return packageDataList;
	}

	public static int GetPlayerExperienceCount()
	{
		return playerXpDataList.Count;
	}

	/// <summary>
	/// Levels inside the table index it directly. Beyond the last row, XP grows by the difference
	/// between the last two rows. For example, with 5 rows whose last two XP values are 1000 and
	/// 1200, the step is 200, and level 7 gives 1200 + 200 * (7 - 5 + 1) = 1800. The reward is
	/// copied from the last row.
	/// </summary>
	public static PlayerXpData GetPlayerExperienceValue(int level)
	{
		int count = playerXpDataList.Count;
		if (level < count || count < 2)
		{
			return playerXpDataList[level];
		}
		// Only reached when level >= count and at least two rows exist.
		int xpStep = playerXpDataList[count - 1].playerXP - playerXpDataList[count - 2].playerXP;
		PlayerXpData result = new PlayerXpData();
		result.playerLevel = level.ToString();
		result.levelupReward = playerXpDataList[count - 1].levelupReward;
		result.playerXP = playerXpDataList[count - 1].playerXP + xpStep * (level - count + 1);
		return result;
	}

	public static List<RandomAnimData> GetRandomAnimDataList(string name)
	{
		return DataReader.GetTableList(randomAnimTable, name);
	}

	public static RegionData GetRegionData(string regionName)
	{
		int index = 0;
		for (index = 0; index < regionDataList.Count; index++)
		{
			if (regionDataList[index].RegionName == regionName)
			{
				return regionDataList[index];
			}
		}
		return null;
	}

	public static List<RegionData> GetRegionDataList()
	{
		return regionDataList;
	}

	public static List<string> GetRegionList(string regionName)
	{
		return DataReader.GetTableList(regionResourceTable, regionName);
	}

	/// <summary>
	/// Rotates through the tips: it returns the tip at the saved index and saves the next index,
	/// wrapping to 0. With 3 tips and a saved index of 2, it returns tip 2 and saves 0. A saved
	/// index of count or more returns tip 0 and saves nothing.
	/// </summary>
	public static TipsData GetTipsData()
	{
		int tipsIndex = PlayerDataManager.GetCurrentTipsIndex();
		int count = tipsDataList.Count;
		if (count == 0)
		{
			return null;
		}
		int resultIndex = 0;
		if (tipsIndex < count)
		{
			resultIndex = tipsIndex;
			tipsIndex++;
			if (tipsIndex >= count)
			{
				tipsIndex = 0;
			}
			PlayerDataManager.SaveCurrentTipsIndex(tipsIndex);
		}
		return tipsDataList[resultIndex];
	}

	/// <summary>
	/// Returns the first remaining package flagged isDialogTips after pruning, or null.
	/// </summary>
	public static PackageData GetTipsPackageData()
	{
		UpdatePackDataList();
		int count = packageDataList.Count;
		int index = 0;
		while (index < count)
		{
			if (packageDataList[index].isDialogTips)
			{
				return packageDataList[index];
			}
			index++;
		}
		return null;
	}

	public static WeaponAudioData GetWeaponAudioData(string name)
	{
		return DataReader.GetTableRow(weaponAudioTable, name);
	}

	public static List<string> GetWeaponNameList(WeaponData.WeaponType weaponType)
	{
		// The Dictionary indexer throws KeyNotFoundException for a weapon type that has no entry.
		return weaponNamesByType[weaponType];
	}

	public static WeaponTableData GetWeaponTableData(string weaponName)
	{
		return DataReader.GetTableRow(weaponTables, weaponName);
	}

	/// <summary>
	/// Picks the part whose next upgrade level is best for the stat that itemType selects. Types 0,
	/// 2, 3 and 4 maximize damage, maxPower, batteryLife and magazineCapacity starting from 0.
	/// Types 1, 5 and 6 minimize Shake, shock and frequency starting from float.MaxValue. It
	/// returns -1 if no part qualifies or itemType is outside 0 to 6. Strict comparisons keep the
	/// lower part index on ties, so part 0 at damage 30 and part 2 at damage 45 gives 2.
	/// </summary>
	public static int GotoUpgradeItem(int itemType, WeaponTableData weaponTable)
	{
		int result = -1;
		float bestValue = 0f;
		if (itemType == 1 || itemType == 5 || itemType == 6)
		{
			bestValue = float.MaxValue;
		}
		long weaponState = PlayerDataManager.GetWeaponState(weaponTable.CurrentData.tableName);
		for (int i = 0; i < WeaponTableData.PartCount; i++)
		{
			// Parts with an empty upgrade list are skipped.
			int count = weaponTable.GetUpdateWeaponList(i).Count;
			if (count > 0)
			{
				int upgrade = PlayerDataManager.GetUpgrade(weaponState, i);
				// A part already holding count upgrades is finished. Otherwise the level requested
				// is upgrade + 1, which here stays within 1 to count.
				if (upgrade < count)
				{
					WeaponData updateWeaponData = weaponTable.GetUpdateWeaponData(i, upgrade + 1);
					switch (itemType)
					{
					case 0:
						if (updateWeaponData.damage > bestValue)
						{
							bestValue = updateWeaponData.damage;
							result = i;
						}
						break;
					case 1:
						if (updateWeaponData.Shake < bestValue)
						{
							bestValue = updateWeaponData.Shake;
							result = i;
						}
						break;
					case 2:
						if (updateWeaponData.maxPower > bestValue)
						{
							bestValue = updateWeaponData.maxPower;
							result = i;
						}
						break;
					case 3:
						if (updateWeaponData.batteryLife > bestValue)
						{
							bestValue = updateWeaponData.batteryLife;
							result = i;
						}
						break;
					case 4:
						if (updateWeaponData.magazineCapacity > bestValue)
						{
							bestValue = updateWeaponData.magazineCapacity;
							result = i;
						}
						break;
					case 5:
						if (updateWeaponData.shock < bestValue)
						{
							bestValue = updateWeaponData.shock;
							result = i;
						}
						break;
					case 6:
						if (updateWeaponData.frequency < bestValue)
						{
							bestValue = updateWeaponData.frequency;
							result = i;
						}
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Adjusts each level for the current performance level before the region grouping and the name
	/// table are built from levelDataList, so both are built from the adjusted list.
	/// IsDataInitialized is set only at the end, so a load that throws part way leaves the flag
	/// false.
	/// </summary>
	public void InitData()
	{
		if (!IsDataInitialized)
		{
			// Low performance means the device ranks below the level set in minPerformanceLevel, so
			// it is a separate test from the Lowest and Low branches below.
			isLowPerformance = minPerformanceLevel > Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel();
			bodyDataList = DataReader.LoadImportData<BodyData>("BodyData");
			levelDataList = DataReader.LoadImportData<LevelData>("LevelData");
			if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Lowest)
			{
				for (int i = 0; i < levelDataList.Count; i++)
				{
					if (!levelDataList[i].isTruckDamperRequire && !levelDataList[i].isTruckSpringRequire)
					{
						// An empty requireTypeFour makes testValue skip its second upgrade pass
						// for that level.
						levelDataList[i].requireTypeFour = string.Empty;
					}
					levelDataList[i].attackPlayerValue = -1;
					if (levelDataList[i].animType == AnimalData.AnimalType.Deer)
					{
						// On Lowest, normal-animal levels are capped at 4 goals and spawns, and
						// all other levels at 2.
						levelDataList[i].goal = Mathf.Min(levelDataList[i].goal, 4);
						levelDataList[i].minSpwanCount = Mathf.Min(levelDataList[i].minSpwanCount, 4);
					}
					else
					{
						// Example: a goal of 5 becomes 2, while a goal of 1 stays 1.
						if (levelDataList[i].goal > 2)
						{
							levelDataList[i].goal = 2;
						}
						if (levelDataList[i].minSpwanCount > 2)
						{
							levelDataList[i].minSpwanCount = 2;
						}
					}
				}
			}
			else if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Low)
			{
				for (int j = 0; j < levelDataList.Count; j++)
				{
					// On Low, only Wave_Mode (free) levels keep higher caps: 10 for normal animals and 6 for
					// others. Every other mode is capped at 4.
					if (levelDataList[j].gameMode == LevelData.GameMode.Wave_Mode)
					{
						if (levelDataList[j].animType == AnimalData.AnimalType.Deer)
						{
							levelDataList[j].goal = Mathf.Min(levelDataList[j].goal, 10);
						}
						else
						{
							// Example on Low: a Wave_Mode level of another animal type with goal 9
							// drops to 6, while a Deer one keeps 9.
							levelDataList[j].goal = Mathf.Min(levelDataList[j].goal, 6);
						}
					}
					else
					{
						levelDataList[j].goal = Mathf.Min(levelDataList[j].goal, 4);
					}
				}
			}
			packageDataList = DataReader.LoadImportData<PackageData>("PackageData");
			levelDataByRegion = WrapLevelDataTable(levelDataList);
			// Built from the already adjusted level list, keyed by LevelName.
			levelDataTable = DataReader.LoadTable<LevelData>(levelDataList, "LevelName");
			weaponAudioTable = DataReader.LoadTable<WeaponAudioData>("WeaponAudioData", "WeaponAudioName");
			animalAudioTable = DataReader.LoadTable<AnimalAudioData>("AnimalAudioData", "AnimalAudioName");
			List<AnimalData> animalDataList = DataReader.LoadImportData<AnimalData>("AnimalData");
			if (isLowPerformance)
			{
				for (int k = 0; k < animalDataList.Count; k++)
				{
					animalDataList[k].attackChance = -1;
				}
			}
			animalDataTable = DataReader.LoadTable<AnimalData>(animalDataList, "AnimalName");
			// Also fills regionDataList through the out parameter.
			regionResourceTable = DataReader.LoadRegionResources("RegionData", out regionDataList);
			if (!isLowPerformance)
			{
				randomAnimTable = DataReader.LoadTableList<RandomAnimData>("RandomAnimData", "RandomAnimName");
			}
			playerXpDataList = DataReader.LoadImportData<PlayerXpData>("PlayerXpData");
			achievementDataList = DataReader.LoadImportData<AchievementData>("AchievementData");
			// Filtered before AchievementManager.InitAchievement runs further down.
			FilterAchieveMentData(achievementDataList);
			dynamicLoadPaths = DataReader.LoadDynamicLoadPath("DynamicLoadPath");
			List<WeaponData> weaponDataList = DataReader.LoadImportData<WeaponData>("WeaponData");
			if (isLowPerformance)
			{
				for (int l = 0; l < weaponDataList.Count; l++)
				{
					weaponDataList[l].isNeedUpdatePart = false;
				}
			}
			// Builds the per-weapon tables and the type-to-names index together, after the
			// low-performance change to isNeedUpdatePart.
			weaponTables = WeaponTableData.GetAllTables(weaponDataList, out weaponNamesByType);
			Singleton<AchievementManager>.Instance.InitAchievement();
			tipsDataList = DataReader.LoadImportData<TipsData>("TipsData");
			// FilterTipsData also turns '#' in each Content into ','.
			FilterTipsData(tipsDataList);
			IsDataInitialized = true;
		}
	}

	public void otherLoadData()
	{
	}

	/// <summary>
	/// Reads regionDataList, so it must run after InitData. RemoveRange(1, Count - 1) keeps index
	/// 0.
	/// </summary>
	public static void RegionPerformaceCheck()
	{
		if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Lowest)
		{
			// On Lowest, only the first region is kept.
			regionDataList.RemoveRange(1, regionDataList.Count - 1);
		}
	}

	private void SaveJsonData<T>(List<T> list, string path)
	{
	}

	/// <summary>
	/// Appends text plus a line break, creating missing directories first. FileMode.Append also
	/// creates the file if it does not exist. Each call opens and closes the file.
	/// </summary>
	public static void SaveTxt(string path, string text)
	{
		FileInfo fileInfo = new FileInfo(path);
		if (!fileInfo.Directory.Exists)
		{
			fileInfo.Directory.Create();
		}
		FileStream stream = new FileStream(path, FileMode.Append, FileAccess.Write);
		StreamWriter streamWriter = new StreamWriter(stream);
		streamWriter.WriteLine(text);
		streamWriter.Close();
		stream.Close();
	}

	/// <summary>
	/// Simulates a fresh player going through the Advanced then Expert LevelMode levels. Before
	/// each level it buys or switches weapons and upgrades parts until LevelRequireManager reports
	/// the requirements met. It writes one row per level of costs, upgrades and budget figures to
	/// levelTest.csv.
	/// </summary>
	public static void testValue(bool usePremiumCost)
	{
		// Clears all saved PlayerPrefs so the run starts from default progress. The old CSV is
		// deleted because SaveTxt only appends.
		PlayerPrefs.DeleteAll();
		if (File.Exists(Application.dataPath + "/MainFile/levelTest.csv"))
		{
			File.Delete(Application.dataPath + "/MainFile/levelTest.csv");
		}
		// A copy: the Expert levels are not added to the Advanced list that region lookups use.
		List<LevelData> list = new List<LevelData>(GetLevelDataList("Advanced", LevelData.MissionMode.LevelMode));
		list.AddRange(GetLevelDataList("Expert", LevelData.MissionMode.LevelMode));
		PlayerDataManager.SetDefaultUseWeapon();
		// totalCost and overBudgetStep carry over from level to level. The other counters are
		// reset inside the loop, except extraPackCount.
		float totalCost = 0f;
		float coinBudget = 1500f;
		float levelUpgradeCost = 0f;
		float extraCoinNeeded = 0f;
		int gunUpgradeCount = 0;
		bool isOverBudget = false;
		int overBudgetStep = 0;
		int extraPackCount = 0;
		int purchasedWeaponCount = 0;
		bool isEnergyRefilled = false;
		PlayerDataManager.AddFullEnergy();
		for (int i = 0; i < list.Count; i++)
		{
			long weaponState = 0L;
			LevelData levelData = list[i];
			levelUpgradeCost = 0f;
			extraCoinNeeded = 0f;
			gunUpgradeCount = 0;
			string currentWeaponName = string.Empty;
			string otherItemName = string.Empty;
			int weaponPurchaseCost = 0;
			int premiumCost = 0;
			int otherUpgradeCount = 0;
			isOverBudget = false;
			string upgradeNames = string.Empty;
			purchasedWeaponCount = 0;
			isEnergyRefilled = false;
			WeaponTableData weaponTableData = GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
			// When the check says to switch, the new weapon is bought if its saved state is below
			// 1. The premium cost2 is used when usePremiumCost is set, otherwise coin cost. 888888
			// is recorded when the chosen price is not positive.
			if (Singleton<WeaponIntelligenceCheckManager>.Instance.CheckNeedChangeWeapon(levelData, weaponTableData))
			{
				string newWeaponName = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponName;
				if (string.IsNullOrEmpty(newWeaponName))
				{
					Debug.LogError("changeWeaponErro!!!");
					return;
				}
				PlayerDataManager.SetCurrentUseWeapon(newWeaponName);
				if (PlayerDataManager.GetWeaponState(newWeaponName) < 1)
				{
					string currentUseWeapon = PlayerDataManager.GetCurrentUseWeapon();
					weaponTableData = GetWeaponTableData(currentUseWeapon);
					if (usePremiumCost)
					{
						if (weaponTableData.CurrentData.cost2 > 0)
						{
							totalCost += weaponTableData.CurrentData.cost2;
							weaponPurchaseCost = weaponTableData.CurrentData.cost2;
						}
						else
						{
							weaponPurchaseCost = 888888;
						}
					}
					else if (weaponTableData.CurrentData.cost > 0)
					{
						purchasedWeaponCount++;
						if (purchasedWeaponCount > 2)
						{
							if (coinBudget - totalCost < weaponTableData.CurrentData.cost)
							{
								extraCoinNeeded = weaponTableData.CurrentData.cost - (coinBudget - totalCost);
							}
							extraPackCount = Mathf.CeilToInt(extraCoinNeeded / 400f);
						}
						totalCost += weaponTableData.CurrentData.cost;
						weaponPurchaseCost = weaponTableData.CurrentData.cost;
					}
					else
					{
						weaponPurchaseCost = 888888;
					}
					// A state of 1 marks the weapon as owned for later GetWeaponState checks.
					PlayerDataManager.SaveWeaponState(currentUseWeapon, 1L);
				}
				weaponTableData = GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
				Debug.Log("Change Weapon=" + newWeaponName);
			}
			// Each pass upgrades one part picked by GotoUpgradeItem for the item type that
			// LevelRequireManager maps requireState to, then re-checks. The cap of 50 passes ends
			// the loop even when no part can be upgraded.
			int requireState = Singleton<LevelRequireManager>.Instance.UpdateLevelGunState(levelData);
			int iteration = 0;
			while (requireState > 0 && iteration < 50)
			{
				iteration++;
				int upgradePart = GotoUpgradeItem(Singleton<LevelRequireManager>.Instance.GotoItem(requireState), weaponTableData);
				if (upgradePart != -1)
				{
					weaponState = PlayerDataManager.GetWeaponState(weaponTableData.CurrentData.tableName);
					int upgrade = PlayerDataManager.GetUpgrade(weaponState, upgradePart);
					// The new level is written into the packed state and saved right away, so the
					// next UpdateLevelGunState call sees it.
					weaponState = PlayerDataManager.SetUpgrade(weaponState, upgradePart, upgrade + 1);
					WeaponData updateWeaponData = weaponTableData.GetUpdateWeaponData(upgradePart, upgrade + 1);
					PlayerDataManager.SaveWeaponState(weaponTableData.CurrentData.tableName, weaponState);
					gunUpgradeCount++;
					// '#' separates the names so this field holds no commas in the comma-separated
					// row.
					upgradeNames = upgradeNames + updateWeaponData.weaponName + "#";
					// Coin cost counts toward both the level and the running total. Premium cost2
					// goes only into premiumCost.
					if (updateWeaponData.cost > 0)
					{
						levelUpgradeCost += updateWeaponData.cost;
						totalCost += updateWeaponData.cost;
					}
					else if (updateWeaponData.cost2 > 0)
					{
						premiumCost += updateWeaponData.cost2;
					}
					else
					{
						Debug.LogError("Weapon upgrade cost erro! " + updateWeaponData.weaponName);
					}
				}
				else
				{
					Debug.LogError("weapon Upgrade errro!!!level=" + (i + 1));
				}
				requireState = Singleton<LevelRequireManager>.Instance.UpdateLevelGunState(levelData);
			}
			// Second pass for levels with a fourth requirement. Without a truck damper or spring
			// requirement, it handles the vision item, switching and buying it like the weapon.
			// Otherwise it upgrades the current truck.
			if (!string.IsNullOrEmpty(levelData.requireTypeFour))
			{
				if (!levelData.isTruckDamperRequire && !levelData.isTruckSpringRequire)
				{
					weaponTableData = GetWeaponTableData(PlayerDataManager.GetCurrentUseVision());
					if (Singleton<WeaponIntelligenceCheckManager>.Instance.CheckNeedChangeWeapon(levelData, weaponTableData))
					{
						string newVisionName = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponName;
						if (!string.IsNullOrEmpty(newVisionName))
						{
							PlayerDataManager.SetCurrentUseVision(newVisionName);
							if (PlayerDataManager.GetWeaponState(newVisionName) < 1)
							{
								string currentUseVision = PlayerDataManager.GetCurrentUseVision();
								weaponTableData = GetWeaponTableData(currentUseVision);
								if (weaponTableData.CurrentData.cost > 0)
								{
									totalCost += weaponTableData.CurrentData.cost;
								}
								PlayerDataManager.SaveWeaponState(currentUseVision, 1L);
							}
							weaponTableData = GetWeaponTableData(PlayerDataManager.GetCurrentUseVision());
						}
					}
					otherItemName = PlayerDataManager.GetCurrentUseVision();
				}
				else
				{
					string currentUseTruck = PlayerDataManager.GetCurrentUseTruck();
					weaponTableData = GetWeaponTableData(currentUseTruck);
					otherItemName = currentUseTruck;
				}
				requireState = Singleton<LevelRequireManager>.Instance.UpdateOtherState(levelData);
				iteration = 0;
				while (requireState > 0 && iteration < 50)
				{
					iteration++;
					int otherUpgradePart = GotoUpgradeItem(Singleton<LevelRequireManager>.Instance.GotoItem(requireState), weaponTableData);
					if (otherUpgradePart != -1)
					{
						weaponState = PlayerDataManager.GetWeaponState(weaponTableData.CurrentData.tableName);
						int upgrade2 = PlayerDataManager.GetUpgrade(weaponState, otherUpgradePart);
						weaponState = PlayerDataManager.SetUpgrade(weaponState, otherUpgradePart, upgrade2 + 1);
						WeaponData updateWeaponData2 = weaponTableData.GetUpdateWeaponData(otherUpgradePart, upgrade2 + 1);
						PlayerDataManager.SaveWeaponState(weaponTableData.CurrentData.tableName, weaponState);
						otherUpgradeCount++;
						if (updateWeaponData2.cost > 0)
						{
							totalCost += updateWeaponData2.cost;
						}
						else if (updateWeaponData2.cost2 > 0)
						{
							premiumCost += updateWeaponData2.cost2;
						}
						else
						{
							Debug.LogError("Weapon upgrade cost erro! " + updateWeaponData2.weaponName);
						}
					}
					else
					{
						Debug.LogError("Other Upgrade errro!!!");
					}
					requireState = Singleton<LevelRequireManager>.Instance.UpdateOtherState(levelData);
				}
			}
			currentWeaponName = PlayerDataManager.GetCurrentUseWeapon();
			// Example: a bounsValue of 100 adds 120.
			extraCoinNeeded += levelData.bounsValue * 1.2f;
			isOverBudget = false;
			// overBudgetStep grows by 2 on each level where the running total exceeds 1500. The
			// first such level adds 800 coins and 2 packs, and the second adds 1600 coins and 4
			// more packs.
			if (totalCost > coinBudget)
			{
				overBudgetStep += 2;
				extraCoinNeeded += 400 * overBudgetStep;
				extraPackCount += overBudgetStep;
				isOverBudget = true;
			}
			// If the energy cannot be spent, the refill is flagged in this level's row.
			if (!PlayerDataManager.UsePlayerEnergy(levelData.energyCost, false))
			{
				isEnergyRefilled = true;
				PlayerDataManager.AddFullEnergy();
			}
			if (PlayerDataManager.AddPlayerValue(levelData.playerValue))
			{
				PlayerDataManager.AddFullEnergy();
			}
			// Columns: level name, 1-based position, level coin upgrades, extra coins, gun upgrade
			// count, upgrade names, weapon, purchase cost, premium cost, other item, other upgrade
			// count, over-budget flag, running total, budget plus extra coins, pack count, energy
			// refill flag.
			string line = levelData.LevelName + "," + (i + 1) + "," + levelUpgradeCost + "," + extraCoinNeeded + "," + gunUpgradeCount + "," + upgradeNames + "," + currentWeaponName + "," + weaponPurchaseCost + "," + premiumCost + "," + otherItemName + "," + otherUpgradeCount + "," + isOverBudget + "," + totalCost + "," + (coinBudget + extraCoinNeeded) + "," + extraPackCount + "," + isEnergyRefilled;
			SaveTxt(Application.dataPath + "/MainFile/levelTest.csv", line);
		}
	}

	/// <summary>
	/// Removes packages whose weapon the player already owns, or whose limitTime has passed
	/// according to GetFirstStartGameTime. The index advances only when an entry is kept. Removals
	/// stay in the static list, because InitData does not reload once initialized.
	/// </summary>
	public static void UpdatePackDataList()
	{
		int index = 0;
		while (index < packageDataList.Count)
		{
			PackageData packageData = packageDataList[index];
			if (!string.IsNullOrEmpty(packageData.weaponName) && PlayerDataManager.GetWeaponState(packageData.weaponName) > 0)
			{
				packageDataList.RemoveAt(index);
			}
			else if (packageData.limitTime > 0)
			{
				if (PlayerDataManager.GetFirstStartGameTime(packageData.limitTime) <= DateTime.UtcNow)
				{
					packageDataList.RemoveAt(index);
				}
				else
				{
					index++;
				}
			}
			else
			{
				index++;
			}
		}
	}

	/// <summary>
	/// Logs data problems for every weapon of one type: negative Shake at full upgrade, a Scope
	/// sight with no battery life, or a Shotgun with at most one shot. It also compares each weapon
	/// with every earlier one in the name list, logging when the earlier weapon's fully upgraded
	/// battery life, damage or power is higher, or its Shake is lower.
	/// </summary>
	public static void WeaponDataCheck(WeaponData.WeaponType weaponType)
	{
		List<string> weaponNameList = GetWeaponNameList(weaponType);
		for (int i = 0; i < weaponNameList.Count; i++)
		{
			WeaponData maxData = GetWeaponTableData(weaponNameList[i]).GetMaxData();
			WeaponData baseData = GetWeaponTableData(weaponNameList[i]).BaseData;
			if (maxData.Shake < 0f)
			{
				Debug.Log("shake Erroo!!!!!" + maxData.tableName);
			}
			if (maxData.sightType == Sight.SightType.Scope && baseData.batteryLife <= 0f)
			{
				Debug.Log("SightErro!!!" + baseData.GetGunDisplayName());
			}
			if (maxData.weaponType == WeaponData.WeaponType.Shotgun && baseData.numsShot <= 1)
			{
				Debug.Log("Shot gun sumshot" + baseData.numsShot);
			}
			for (int j = 0; j < i; j++)
			{
				WeaponData otherMaxData = GetWeaponTableData(weaponNameList[j]).GetMaxData();
				if (otherMaxData.batteryLife > maxData.batteryLife)
				{
					Debug.Log("BatteryLift===" + otherMaxData.tableName + " " + otherMaxData.batteryLife + maxData.tableName + " " + maxData.batteryLife);
				}
				if (otherMaxData.damage > maxData.damage)
				{
					Debug.Log("Damge===" + otherMaxData.tableName + " " + otherMaxData.damage + maxData.tableName + " " + maxData.damage);
				}
				if (otherMaxData.maxPower > maxData.maxPower)
				{
					Debug.Log("Power===" + otherMaxData.tableName + " " + otherMaxData.maxPower + maxData.tableName + " " + maxData.maxPower);
				}
				if (otherMaxData.Shake < maxData.Shake)
				{
					Debug.Log("Shake===" + otherMaxData.tableName + " " + otherMaxData.Shake + maxData.tableName + " " + maxData.Shake);
				}
			}
		}
	}

	/// <summary>
	/// Groups levels by RegionName and then missionMode, keeping list order inside each group. It
	/// returns null for a null or empty list. A mode key is added only when a level uses it, so the
	/// lists it creates are never empty.
	/// </summary>
	public Dictionary<string, Dictionary<LevelData.MissionMode, List<LevelData>>> WrapLevelDataTable(List<LevelData> list)
	{
		if (list == null || list.Count == 0)
		{
			return null;
		}
		Dictionary<string, Dictionary<LevelData.MissionMode, List<LevelData>>> dictionary = new Dictionary<string, Dictionary<LevelData.MissionMode, List<LevelData>>>();
		int index = 0;
		for (index = 0; index < list.Count; index++)
		{
			LevelData levelData = list[index];
			if (!dictionary.TryGetValue(levelData.RegionName, out Dictionary<LevelData.MissionMode, List<LevelData>> modeTable))
			{
				modeTable = new Dictionary<LevelData.MissionMode, List<LevelData>>();
				dictionary.Add(levelData.RegionName, modeTable);
			}
			if (!modeTable.TryGetValue(levelData.missionMode, out List<LevelData> levelList))
			{
				levelList = new List<LevelData>();
				modeTable.Add(levelData.missionMode, levelList);
			}
			levelList.Add(levelData);
		}
		return dictionary;
	}
}
