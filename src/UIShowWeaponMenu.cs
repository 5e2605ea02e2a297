/*
 * Drives the menu screen that shows the equipped weapon, the truck and vision gear stats, and the
 * current region's mission. Awake subscribes to MenuUIManager's enter and exit events, and
 * OnDestroy removes them. Entering ShowWeaponState runs Init, which resolves the current weapon,
 * fills the labels, spawns the 3D weapon model and may open a region-unlock dialog;
 * CheckGameHelper then sets up tutorial panels. Each frame, Update raycasts taps or clicks into
 * the 3D scene, and a press and release that both hit the weapon layer open the shop. The dialog's
 * Yes callback moves the player on to the region after the current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIShowWeaponMenu : MonoBehaviour
{
	public GameObject uiContainer;
	public UILabel DamageLabel;
	public UILabel MaxPowerLabel;
	public UILabel StableLabel;
	public UILabel magzineLabel;
	public UILabel qualityLabel;
	public UIShowMissionInfo uiShowMIssionInfoScript;
	public DrawLine DrawLineOne;
	public DrawLine DrwaLineTwo;
	public UIShopWeaponShowMenu shopWeaponMenu;
	public GameObject WeaponStoreGameObject;
	public GameObject GoHuntingGameObject;
	public GameObject UpgradeTipsGameObject;
	public UILabel carItem1Label;
	public UILabel carItem2Label;
	public UILabel nightVisionItem1Label;
	public UILabel nightVisionItem2Label;

	private string spareText;

	private bool spareFlag;

	/// <summary>
	/// Table entry for the equipped weapon, set by Init and read by ShowWeaponInfo and
	/// CreateWeapon, so Init must run before either of them.
	/// </summary>
	private WeaponTableData currentWeaponData;

	/// <summary>
	/// Target code recorded at press time: 0 for nothing, 1 for layer 13, 2 for layer 14 (see
	/// isClickGameObject); it is compared with the release target to confirm a click.
	/// </summary>
	private int pressedTarget;

	private GameObject spareObject;

	private bool spareFlag2;

	private string currentWeaponName;

	/// <summary>
	/// World position and Euler rotation passed to MenuUIManager.CreateWeapon for the displayed
	/// weapon model.
	/// </summary>
	private Vector3 weaponPosition = new Vector3(-3.12f, 0.74f, 1.4f);

	private Vector3 weaponRotation = new Vector3(0f, -135f, 90f);

	/// <summary>
	/// Finger that began the current 3D press on touch devices, or -1 when none is tracked; only
	/// that finger's release can complete a click.
	/// </summary>
	private int activeFingerId = -1;

	private void Awake()
	{
		// These subscriptions are undone in OnDestroy, where Delegate.Remove must be given the
		// same methods.
		SingletonUnity<MenuUIManager>.Instance.ExitState += ExitState;
		MenuUIManager enterManager = SingletonUnity<MenuUIManager>.Instance;
		enterManager.EnterFourParmState = (Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>)Delegate.Combine(enterManager.EnterFourParmState, new Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1));
	}

	private void Start()
	{
		// Ensures the menu container is active once the component starts, whatever state it was
		// saved in.
		if (!uiContainer.activeSelf)
		{
			uiContainer.SetActive(true);
		}
	}

	public void Cancel(object dialogData)
	{
		// Finds the index of the current region by name; the search stops at the first match.
		List<RegionData> regionDataList = DataManager.GetRegionDataList();
		string currentRegionName = PlayerDataManager.GetCurrentRegionName();
		int regionIndex = -1;
		for (int i = 0; i < regionDataList.Count; i++)
		{
			if (regionDataList[i].RegionName == currentRegionName)
			{
				regionIndex = i;
				break;
			}
		}
		// If the current region is not in the list, regionIndex goes from -1 to 0 and the first
		// region is used; if it is the last one, the index equals Count and the lookup throws.
		regionIndex++;
		string nextRegionName = regionDataList[regionIndex].RegionName;
	}

	private void CheckGameHelper()
	{
		// Only during the shooting tutorial: if the player still holds the default weapon, the
		// weapon-store panel is highlighted; otherwise the store panel is removed and the
		// go-hunting panel is highlighted instead. The top menu is locked at level 2 in all three
		// tutorial branches.
		if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
		{
			if (SingletonUnity<GameHelperManager>.Instance.IsHelpIndexState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_RETURN_MAIN_HUNTING_MENU_STATE))
			{
				if (PlayerDataManager.GetCurrentUseWeapon() == PlayerDataManager.GetDefaultWeapon())
				{
					SingletonUnity<GameHelperManager>.Instance.AddPanel(WeaponStoreGameObject, 14);
					SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_GO_WEAPON_STORE_STATE);
				}
				else
				{
					SingletonUnity<GameHelperManager>.Instance.RemovePanel(WeaponStoreGameObject, 10);
					SingletonUnity<GameHelperManager>.Instance.AddPanel(GoHuntingGameObject, 14);
					SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_GO_HUNTING_STATE);
				}
				SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
			}
			else if (PlayerDataManager.GetCurrentUseWeapon() != PlayerDataManager.GetDefaultWeapon())
			{
				SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
				SingletonUnity<GameHelperManager>.Instance.RemovePanel(WeaponStoreGameObject, 10);
				SingletonUnity<GameHelperManager>.Instance.AddPanel(GoHuntingGameObject, 14);
				SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_GO_HUNTING_STATE);
			}
			else
			{
				SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
				SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_SELECT_MISSSION_STATE);
			}
		}
		else if (!uiShowMIssionInfoScript.missionRequireManager.RequireMissed || !PlayerDataManager.GetUpgradeHelpTips())
		{
			if (!ShowSpecialOffer())
			{
			}
		}
	}

	private void Click3DEvent()
	{
		// Android reads raw touches; every other platform uses the left mouse button.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					// A press is tracked only when NGUI does not use the touch, menu input is
					// enabled, no dialog is open, no other finger is already tracked, and the ray
					// hits layer 13 or 14, whose code is stored in pressedTarget.
					if (touches[i].phase == TouchPhase.Began && ! UICamera.UseTouch(touches[i].fingerId) && SingletonUnity<MenuUIManager>.Instance.InputEnabled && SingletonUnity<UITopMenu>.Instance.NoDialogOpen && activeFingerId == -1 && isClickGameObject(touches[i].position, out pressedTarget))
					{
						activeFingerId = touches[i].fingerId;
					}
					// A click fires only if both press and release hit target 1. For example,
					// pressing on the weapon and releasing over empty space gives releasedTarget
					// 0, so no shop opens, but tracking is still reset.
					if (touches[i].phase == TouchPhase.Ended || touches[i].phase == TouchPhase.Canceled)
					{
						if (touches[i].fingerId == activeFingerId)
						{
							int releasedTarget;
							if (pressedTarget != 0 && isClickGameObject(touches[i].position, out releasedTarget) && pressedTarget == releasedTarget && pressedTarget == 1)
							{
								ClickWeaponsButton();
							}
							pressedTarget = 0;
							activeFingerId = -1;
						}
					}
				}
			}
		}
		else
		{
			// Because of short-circuiting, isClickGameObject runs only when the button goes down
			// away from NGUI widgets, and its out parameter stores the press target.
			if (Input.GetMouseButtonDown(0) && ! (UICamera.lastHit.collider != null) && ! isClickGameObject(Input.mousePosition, out pressedTarget))
			{
			}
			// pressedTarget is cleared on every release, whether or not the click counted, so the
			// next press starts fresh.
			if (Input.GetMouseButtonUp(0))
			{
				int releasedTarget;
				if (pressedTarget != 0 && isClickGameObject(Input.mousePosition, out releasedTarget) && pressedTarget == releasedTarget && pressedTarget == 1)
				{
					ClickWeaponsButton();
				}
				pressedTarget = 0;
			}
		}
	}

	public void ClickUpgradeButton()
	{
		LevelData levelData = uiShowMIssionInfoScript.missionRequireManager.CurrentLevelData;
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, null, 0);
	}

	public void ClickWeaponsButton()
	{
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopMenuState);
	}

	public void ClikcNextButton()
	{
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShowMissionState);
	}

	private void CreateWeapon()
	{
		SingletonUnity<MenuUIManager>.Instance.CreateWeapon(currentWeaponData, weaponPosition, weaponRotation, 1f);
	}

	/// <summary>
	/// Init runs before CheckGameHelper so that any fallback to the default weapon is in place
	/// before the helper compares the equipped weapon with the default.
	/// </summary>
	private void EnterState1(MenuUIManager.UIState newState, MenuUIManager.UIState oldState, object firstParam, object secondParam)
	{
		if (newState == MenuUIManager.UIState.ShowWeaponState)
		{
			Init();
			CheckGameHelper();
			SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
		}
	}

	private void ExitState(MenuUIManager.UIState state, int param)
	{
		// The two line drawers are closed only when the performance level is above Lowest.
		if (state == MenuUIManager.UIState.ShowWeaponState && Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() > PerformanceManager.PerformanceLevel.Lowest)
		{
			DrawLineOne.CloseLiner();
			DrwaLineTwo.CloseLiner();
		}
	}

	private void Init()
	{
		pressedTarget = 0;
		activeFingerId = -1;
		currentWeaponName = PlayerDataManager.GetCurrentUseWeapon();
		currentWeaponData = DataManager.GetWeaponTableData(currentWeaponName);
		// If the equipped weapon's asset cannot be loaded, the player is switched to the default
		// weapon and its data is reloaded, so the labels and model use that weapon instead.
		if (!SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(currentWeaponData.CurrentData.weaponName))
		{
			PlayerDataManager.SetDefaultUseWeapon();
			currentWeaponName = PlayerDataManager.GetCurrentUseWeapon();
			currentWeaponData = DataManager.GetWeaponTableData(currentWeaponName);
		}
		SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
		// Records the current region as the last one before the mission panel is built for it.
		PlayerDataManager.LastRegionName = PlayerDataManager.GetCurrentRegionName();
		uiShowMIssionInfoScript.InitMission(PlayerDataManager.GetCurrentRegionName());
		uiShowMIssionInfoScript.ShowMissionInfo(PlayerDataManager.GetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName()));
		ShowWeaponInfo();
		CreateWeapon();
		IsNewMissionUnlockTips();
	}

	/// <summary>
	/// Maps a raycast hit to a target code: layer 13 gives 1 and layer 14 gives 2; any other layer,
	/// or no hit, leaves target at 0 and returns false.
	/// </summary>
	private bool isClickGameObject(Vector3 screenPosition, out int target)
	{
		RaycastHit hitInfo = default(RaycastHit);
		target = 0;
		int weaponLayer = 13;
		int otherLayer = 14;
		if (Raycast(screenPosition, out hitInfo))
		{
			if (hitInfo.collider.gameObject.layer == weaponLayer)
			{
				target = 1;
				return true;
			}
			if (hitInfo.collider.gameObject.layer == otherLayer)
			{
				target = 2;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Does nothing in the last region of the list. Elsewhere, if this region's tip has not been
	/// shown and the level manager has no current level-mode mission for it, the tip is marked as
	/// shown before the dialog opens, so the dialog appears only once per region.
	/// </summary>
	public void IsNewMissionUnlockTips()
	{
		List<RegionData> regionDataList = DataManager.GetRegionDataList();
		string currentRegionName = PlayerDataManager.GetCurrentRegionName();
		string lastRegionName = regionDataList[regionDataList.Count - 1].RegionName;
		if (!(currentRegionName != lastRegionName))
		{
			return;
		}
		LevelData currentMissionByMode = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.GetCurrentMissionByMode(currentRegionName, LevelData.MissionMode.LevelMode);
		if (!PlayerDataManager.GetCurrentRegionTips(currentRegionName) && currentMissionByMode == null)
		{
			PlayerDataManager.SetCurrentRegionTipsOk(currentRegionName);
			object[] dialogParams = new object[1] { 1 };
			SingletonUnity<MenuUIManager>.Instance.OpenDialog(Yes, Cancel, dialogParams);
		}
	}

	private void OnDestroy()
	{
		// Unsubscribes only while a MenuUIManager instance still exists.
		if (SingletonUnity<MenuUIManager>.HasInstance)
		{
			MenuUIManager exitManager = SingletonUnity<MenuUIManager>.Instance;
			exitManager.ExitState = (Action<MenuUIManager.UIState, int>)Delegate.Remove(exitManager.ExitState, new Action<MenuUIManager.UIState, int>(ExitState));
			MenuUIManager enterManager = SingletonUnity<MenuUIManager>.Instance;
			enterManager.EnterFourParmState = (Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>)Delegate.Remove(enterManager.EnterFourParmState, new Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1));
		}
	}

	private bool Raycast(Vector3 screenPosition, out RaycastHit hit)
	{
		// Casts from the main camera through the screen point, over the distance between its near
		// and far clip planes, against only the layers that camera renders.
		return Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit, Camera.main.farClipPlane - Camera.main.nearClipPlane, Camera.main.cullingMask);
	}

	private bool ShowSpecialOffer()
	{
		return false;
	}

	public void ShowWeaponInfo()
	{
		DamageLabel.text = currentWeaponData.CurrentData.damage.ToString();
		MaxPowerLabel.text = currentWeaponData.CurrentData.maxPower.ToString();
		// Stability is shown as the complement of Shake, formatted as a whole percentage. For
		// example, Shake 0.25 gives 1 - 0.25 = 0.75, which "p0" formats as 75 %; the spacing
		// depends on the culture.
		StableLabel.text = (1f - currentWeaponData.CurrentData.Shake).ToString("p0");
		magzineLabel.text = currentWeaponData.CurrentData.magazineCapacity.ToString();
		qualityLabel.text = currentWeaponData.CurrentData.Quality.ToString("p0");
		// The truck and vision gear are also looked up in the weapon table; shock and frequency
		// are shown as complements, like stability.
		WeaponData truckData = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseTruck()).CurrentData;
		carItem1Label.text = (1f - truckData.shock).ToString("p0");
		carItem2Label.text = (1f - truckData.frequency).ToString("p0");
		WeaponData visionData = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseVision()).CurrentData;
		// During the thermal tutorial, the vision stats read N/A instead of seconds.
		if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.THERMAL_STATE))
		{
			nightVisionItem1Label.text = "N/A";
			nightVisionItem2Label.text = "N/A";
		}
		else
		{
			nightVisionItem1Label.text = visionData.batteryLife + "s";
			nightVisionItem2Label.text = visionData.PutOnTime + "s";
		}
	}

	private IEnumerator StartShowSpecilaOffer(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (!ShowSpecialOffer())
		{
		}
	}

	private void Update()
	{
		Click3DEvent();
	}

	/// <summary>
	/// Moves the player to the next region in list order and returns to the mission screen. An
	/// unknown current region gives index 0, the first region. IsNewMissionUnlockTips opens this
	/// dialog only outside the last region, which keeps the incremented index inside the list.
	/// </summary>
	public void Yes(object dialogData)
	{
		List<RegionData> regionDataList = DataManager.GetRegionDataList();
		string currentRegionName = PlayerDataManager.GetCurrentRegionName();
		int regionIndex = -1;
		for (int i = 0; i < regionDataList.Count; i++)
		{
			if (regionDataList[i].RegionName == currentRegionName)
			{
				regionIndex = i;
				break;
			}
		}
		regionIndex++;
		PlayerDataManager.SetCurrentRegion(regionDataList[regionIndex].RegionName);
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShowMissionState);
	}
}
