/*
 * Builds the requirement panel for one level and sends the player to the right shop screen.
 * UpdateShowMissionSpecial reads a gun state and an other state from LevelRequireManager and fills
 * at most two UIRequireObject slots, gun first. It records a type for each slot and may show a
 * help tip. It also stores the level and a callback, which the click handlers read later, so it
 * must run before any button is pressed. If gunState has bit 32 set, the gun handlers equip or
 * show a suggested weapon through DirectChangWeapon. Otherwise they open the weapon upgrade shop.
 */
using System;
using UnityEngine;

public class MissionRequireManager : MonoBehaviour
{
	/// <summary>
	/// Type per filled slot: 0 for the weapon row, 1 for the goggles row, 2 for the truck row.
	/// ClickGunButton and ClickOtherButton pass the value plus one to the shop.
	/// </summary>
	private int[] requireTypes = new int[4];

	private string firstText = string.Empty;

	private string secondText = string.Empty;

	public bool isMainHuntingUI;

	private bool flagState;

	/// <summary>
	/// Bit flags returned by UpdateLevelGunState. Only bit 32 is read here, and it switches the gun
	/// handlers from upgrading to changing weapon.
	/// </summary>
	private int gunState;

	/// <summary>
	/// Number of slots filled by the last UpdateShowMissionSpecial, from 0 to 2.
	/// </summary>
	private int requireCount;

	private string specialText;

	private int extraState;

	public Action<int> ClickShowSpecial;

	public GameObject[] UIRequireObject;

	public UILabel[] UIRequireshowLabel;

	public UISprite[] UIRequireIcon;

	public GameObject RequireOKObject;

	public GameObject RequireNoOkObject;

	private Action<LevelData> onWeaponChanged;

	private LevelData levelData;

	public bool RequireMissed
	{
		get
		{
			return Singleton<LevelRequireManager>.Instance.requireMissed;
		}
	}

	public int GunState
	{
		get
		{
			return gunState;
		}
	}

	public LevelData CurrentLevelData
	{
		get
		{
			return levelData;
		}
	}

	public string SpecialText
	{
		get
		{
			return specialText;
		}
	}

	public string MissingWeaponType
	{
		get
		{
			return Singleton<LevelRequireManager>.Instance.missingWeaponType;
		}
	}

	public MissionRequireManager()
	{
	}

	/// <summary>
	/// Clears the help tip under the same condition that made UpdateShowMissionSpecial show it, and
	/// resets UITopMenu.LockLevel from 2 back to 0.
	/// </summary>
	public void ClickGunButton()
	{
		if (requireCount > 0 && PlayerDataManager.GetUpgradeHelpTips() && PlayerDataManager.GetRegionLevelProgress(string.Concat(levelData.RegionName, levelData.missionMode)) == 2)
		{
			PlayerDataManager.SetUpgradeHelpTips();
			SingletonUnity<UITopMenu>.Instance.LockLevel = 0;
			SingletonUnity<GameHelperManager>.Instance.RemovePanel(UIRequireObject[0], 10);
			SingletonUnity<GameHelperManager>.Instance.SetDialogEnable(false);
			SingletonUnity<GameHelperManager>.Instance.SetHandEnable(false);
		}
		// This check runs after the help tip step, so the tip is cleared even when the weapon is
		// changed directly.
		if ((gunState & 32) != 0)
		{
			DirectChangWeapon();
			return;
		}
		// Slot 0 holds the weapon row when there is one, otherwise the other row. Example: there
		// is no gun requirement and otherState has bit 16, so requireTypes[0] is 1 and the shop
		// gets 2.
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, levelData, requireTypes[0] + 1);
		SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(true);
	}

	public void ClickOtherButton()
	{
		// Slot 1 is filled only when both rows are shown. Otherwise its type was reset to 0 and
		// the shop gets 1.
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, levelData, requireTypes[1] + 1);
		SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(true);
	}

	/// <summary>
	/// ClickUpgradeA through D pass the fixed values 0 to 3 to the shop instead of a slot type, and
	/// share the bit 32 redirect.
	/// </summary>
	public void ClickUpgradeA()
	{
		if ((gunState & 32) != 0)
		{
			DirectChangWeapon();
			return;
		}
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, levelData, 0);
		SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(true);
	}

	public void ClickUpgradeB()
	{
		if ((gunState & 32) != 0)
		{
			DirectChangWeapon();
			return;
		}
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, levelData, 1);
		SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(true);
	}

	public void ClickUpgradeC()
	{
		if ((gunState & 32) != 0)
		{
			DirectChangWeapon();
			return;
		}
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, levelData, 2);
		SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(true);
	}

	public void ClickUpgradeD()
	{
		if ((gunState & 32) != 0)
		{
			DirectChangWeapon();
			return;
		}
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, levelData, 3);
		SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(true);
	}

	/// <summary>
	/// Asks WeaponIntelligenceCheckManager for a weapon that fits levelData, starting from the
	/// weapon in use. The suggestion is equipped at once only when it is named, its player weapon
	/// state is above 0, and AssetManager can load its asset. Equipping also calls onWeaponChanged
	/// and shows a toast. In every other case the shop opens on the suggested class and index.
	/// </summary>
	public void DirectChangWeapon()
	{
		WeaponTableData currentWeapon = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
		Singleton<WeaponIntelligenceCheckManager>.Instance.CheckNeedChangeWeaponNoUpgrade(levelData, currentWeapon);
		string weaponId = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponName;
		bool openShop = true;
		if (!string.IsNullOrEmpty(weaponId) && PlayerDataManager.GetWeaponState(weaponId) > 0L)
		{
			string weaponName = DataManager.GetWeaponTableData(weaponId).CurrentData.weaponName;
			if (SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(weaponName))
			{
				PlayerDataManager.SetCurrentUseWeapon(weaponId);
				openShop = false;
				if (onWeaponChanged != null)
				{
					onWeaponChanged(levelData);
				}
				SingletonUnity<MenuUIManager>.Instance.Toast(LocalizationText.GetLocalizeTextByKey("WeaponEquippedTips"), 2f);
			}
		}
		if (openShop)
		{
			int category = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponClass;
			int index = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponIndex;
			SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState, category, index);
		}
	}

	/// <summary>
	/// An exact type match passes. A required AssaultRifles also accepts AssaultRifles_Special, a
	/// required Rifle accepts Rifle_Special, and a required Other accepts either special type.
	/// Example: Rifle required with an AssaultRifles_Special weapon returns false.
	/// </summary>
	public bool isMatchingWeapon(WeaponData.WeaponType weaponType, WeaponData weaponData)
	{
		if (weaponType != weaponData.weaponType)
		{
			if (weaponType == WeaponData.WeaponType.AssaultRifles && weaponData.weaponType == WeaponData.WeaponType.AssaultRifles_Special)
			{
				return true;
			}
			if (weaponType == WeaponData.WeaponType.Rifle && weaponData.weaponType == WeaponData.WeaponType.Rifle_Special)
			{
				return true;
			}
			if (weaponType != WeaponData.WeaponType.Other || (weaponData.weaponType != WeaponData.WeaponType.AssaultRifles_Special && weaponData.weaponType != WeaponData.WeaponType.Rifle_Special))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Same as the three-argument overload with mode 0.
	/// </summary>
	public int UpdateShowMissionSpecial(LevelData data, Action<LevelData> callback)
	{
		return this.UpdateShowMissionSpecial(data, callback, 0);
	}

	public int UpdateShowMissionSpecial(LevelData data, Action<LevelData> callback, int mode)
	{
		// Kept for the click handlers and DirectChangWeapon, which act on the last level shown.
		this.onWeaponChanged = callback;
		this.levelData = data;
		// Every slot is hidden and reset first, so slots left over from a previous level never
		// stay visible.
		NGUITools.SetActive(this.RequireNoOkObject, true);
		for (int i = 0; i < this.UIRequireObject.Length; i++)
		{
			NGUITools.SetActive(this.UIRequireObject[i], false);
			this.requireTypes[i] = 0;
		}
		this.requireCount = 0;
		this.gunState = Singleton<LevelRequireManager>.Instance.UpdateLevelGunState(data);
		if (this.gunState > 0)
		{
			// The gun row always takes slot 0, so requireCount is 0 or 1 when the other state is
			// checked below.
			NGUITools.SetActive(this.UIRequireObject[this.requireCount], true);
			if ((this.gunState & 32) != 0)
			{
				this.UIRequireshowLabel[this.requireCount].text = LocalizationText.GetLocalizeTextByKey("WeaponChange");
			}
			else
			{
				this.UIRequireshowLabel[this.requireCount].text = LocalizationText.GetLocalizeTextByKey("WeaponUpgrade");
			}
			this.UIRequireIcon[this.requireCount].spriteName = "icon_weaponup";
			this.requireTypes[this.requireCount] = 0;
			this.requireCount++;
		}
		int otherState = Singleton<LevelRequireManager>.Instance.UpdateOtherState(data);
		if (otherState > 0)
		{
			NGUITools.SetActive(this.UIRequireObject[this.requireCount], true);
			// Bits are tested in the order 16, 128, 256 and the first one set wins. Bits 128 and
			// 256 give the same truck row. If otherState is positive but none of these bits are
			// set, the slot is shown and counted with type 0 and keeps its previous label and
			// sprite.
			if ((otherState & 16) != 0)
			{
				this.requireTypes[this.requireCount] = 1;
				this.UIRequireshowLabel[this.requireCount].text = LocalizationText.GetLocalizeTextByKey("GogglesUpgrade");
				this.UIRequireIcon[this.requireCount].spriteName = "icon_wangyuanj";
			}
			else if ((otherState & 128) != 0)
			{
				this.requireTypes[this.requireCount] = 2;
				this.UIRequireshowLabel[this.requireCount].text = LocalizationText.GetLocalizeTextByKey("TruckUpgrade");
				this.UIRequireIcon[this.requireCount].spriteName = "icon_jeep";
			}
			else if ((otherState & 256) != 0)
			{
				this.requireTypes[this.requireCount] = 2;
				this.UIRequireshowLabel[this.requireCount].text = LocalizationText.GetLocalizeTextByKey("TruckUpgrade");
				this.UIRequireIcon[this.requireCount].spriteName = "icon_jeep";
			}
			this.requireCount++;
		}
		if (this.requireCount == 0)
		{
			NGUITools.SetActive(this.RequireNoOkObject, false);
			NGUITools.SetActive(this.RequireOKObject, true);
		}
		else
		{
			NGUITools.SetActive(this.RequireOKObject, false);
		}
		// ClickGunButton checks this same condition, so the tip it clears is the one raised here.
		// Slot 0 is registered as the highlighted panel, the tip variant depends on
		// isMainHuntingUI, and the top menu is locked at level 2.
		if (this.requireCount > 0 && PlayerDataManager.GetUpgradeHelpTips() && PlayerDataManager.GetRegionLevelProgress(string.Concat(data.RegionName, data.missionMode)) == 2)
		{
			SingletonUnity<GameHelperManager>.Instance.AddPanel(this.UIRequireObject[0], 14);
			if (this.isMainHuntingUI)
			{
				SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.UPGRADE_HELP_TIPS_ONE, 1f, 0f, false);
			}
			else
			{
				SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.UPGRADE_HELP_TIPS_TWO);
			}
			SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
		}
		else if (PlayerDataManager.GetRegionLevelProgress(string.Concat(data.RegionName, data.missionMode)) >= 3 && PlayerDataManager.GetUpgradeHelpTips())
		{
			PlayerDataManager.SetUpgradeHelpTips();
		}
		// Returned so the caller can test the same gun flags.
		return this.gunState;
	}

	/// <summary>
	/// Unlike the gun buttons, this never equips a weapon directly. With bit 32 set it runs
	/// CheckNeedChangeWeapon, not the NoUpgrade variant, and always opens the shop on the result.
	/// Otherwise it opens the upgrade shop with 1.
	/// </summary>
	public void UpgradeWeaponNoDirectChange()
	{
		if ((this.gunState & 32) != 0)
		{
			WeaponTableData currentWeapon = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
			Singleton<WeaponIntelligenceCheckManager>.Instance.CheckNeedChangeWeapon(this.levelData, currentWeapon);
			int category = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponClass;
			int index = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponIndex;
			SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState, category, index);
			return;
		}
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, this.levelData, 1);
		SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(true);
	}
}
