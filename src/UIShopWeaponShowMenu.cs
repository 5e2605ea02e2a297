/*
 * Runs the weapon shop page: a scrollable grid of the weapons of one type, plus a 3D preview,
 * stats and price for the centered one, with buy, equip, upgrade and trial actions.
 * MenuUIManager's enter event reaches EnterState1, which stores the source state and calls
 * InitItem. InitItem fills the grid from an ItemPool, centers the chosen entry and calls
 * CreateWeapon, which binds the type's current-use getter and setter, sets the button and cost
 * labels, and spawns the preview or starts a download. Scrolling reaches CreateWeapon again
 * through FinishSelect, and the exit event returns the entries to the pool. Trial picks, counts
 * and the active trial live in PlayerPrefs.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System;

using UnityEngine;

public class UIShopWeaponShowMenu : MonoBehaviour
{
	public int placeHolder1;

	/// <summary>
	/// The five trial-eligible names, one taken from each index pair of tryItemRangeList using the
	/// saved indices; Start rebuilds the list and HideShowTryBtn checks it.
	/// </summary>
	public List<string> tryItemNameList = new List<string>();
	/// <summary>
	/// Ten candidate names filled in Start. The order matters, since RandomTryItem draws one index
	/// from each of the pairs 0-1, 2-3, 4-5, 6-7 and 8-9.
	/// </summary>
	public List<string> tryItemRangeList = new List<string>();

	public GameObject uiGridObject;
	public UILabel UIShowWeaponCostLabel;
	public UILabel UIShowWeaponCostLabel2;
	public UIButton BuyOrUseButton;
	public UIButton TryBtn;
	/// <summary>
	/// Starting trial count, written to a candidate's "TryTimes" key only when that key is missing,
	/// so a new value here does not reset counts already stored.
	/// </summary>
	[HideInInspector]
	public int tryTimes = 10;
	/// <summary>
	/// Indices into tryItemRangeList for the five trial picks, mirrored in the "sochocount1" to
	/// "sochocount5" PlayerPrefs keys.
	/// </summary>
	private int count1;
	private int count2;
	private int count3;
	private int count4;
	private int count5;

	public UILabel BuyOrUseLabel;
	public UILabel weaponNameLabel;
	public UILabel weaponDescriptionLable;
	public UILabel weaponRegionLabel;
	public GameObject UIWeaponInfoGameObject;
	public GameObject UIOtherWeaponInfoGameObject;
	public UILabel[] WeaponItemLabel;

	public UILabel[] OtherWeaponNameLabel;
	public UILabel[] OtherWeaponItemLabel;
	public UISprite[] OtherWeaponIconSprite;
	public UILabel[] OtherWeaponContensLabel;

	public GameObject OneCostLabelObject;
	public GameObject TwoCostLabelObject;
	public UILabel TwoCostValueOneLabel;
	public UILabel TwoCostValueTwoLabel;
	public UILabel OneCostValueLabel;
	/// <summary>
	/// Highlight sprites for the two currencies, indexed by coinType 0 or 1; the selected one gets
	/// alpha 0.5 and the other 0.
	/// </summary>
	public UISprite[] TwoCostSelect;
	public UISprite oneIconSprite;
	public GameObject OneCostOrginSpriteObject;
	public GameObject TwoCostOrginSpriteObject;
	public UILabel OneCostOrginLabel;
	public UILabel TwoCostOrginLabel;

	public GameObject BuyOrUseGameObject;
	public GameObject DownLoadObejct;
	public UILabel DownLoadProgressTips;
	public UISprite DownLoadSlider;
	public TweenAlpha TweenAlphaScripts;


	public UIScrollView uiScrollView;
	public GameObject UpgradeButton;

	/// <summary>
	/// Indexed by coinType 0, 1 or 2.
	/// </summary>
	public string[] ConisTypeStr = new string[3] { "Money", "Diamond", "Money Or Diamond" };
	private List<string> weaponNames = new List<string>();
	private List<GameObject> itemObjects = new List<GameObject>();
	private StringBuilder progressBuilder;
	private string currentWeaponName;
	private PackageData currentPackage;
	private WeaponTableData currentWeaponTable;
	/// <summary>
	/// Payment choice read by UseCoins: 0 spends cost, 1 spends the discounted cost2, 2 tries cost
	/// first and falls back to cost2. It starts at 1 and UpdateLabelInfo overwrites it whenever a
	/// priced weapon is shown.
	/// </summary>
	private int coinType;
	private int currentIndex;
	private ItemPool itemPool;
	private int spareIndex;
	/// <summary>
	/// Finger whose press began on the preview, or -1 when none; the mouse path uses 1 as its
	/// marker.
	/// </summary>
	private int activeFingerId;
	private int weaponTypeIndex;
	/// <summary>
	/// Grid index to preselect when arriving from the upgrade, mission or weapon screens, delivered
	/// as extraParam.
	/// </summary>
	private int enterSelectIndex;
	private GameObject previewObject;
	private Vector3 weaponPosition;
	private Vector3 weaponRotation;
	/// <summary>
	/// CreateWeapon binds this pair to the truck, vision or weapon accessors of PlayerDataManager
	/// by weapon type, so the equip code is the same for all three.
	/// </summary>
	private Func<string> getCurrentUse;
	private Vector2 touchStartPosition;
	private bool spareFlag;
	private bool isGuideActive;
	private AssetBase downloadAsset;
	private string packageWeaponName;
	/// <summary>
	/// State the page was entered from. With UnknowState, extraParam carries a PackageData; with
	/// Show3DWeaponTwoState, InitItem keeps the existing grid and only fades it back in.
	/// </summary>
	private MenuUIManager.UIState sourceState;
	private Action<string> setCurrentUse;
	private UICenterOnChild centerOnChild;
	private GameObject selectedItem;

	/// <summary>
	/// Sets private defaults only; weaponPosition and weaponRotation are the pose handed to
	/// ShopCreateWeapon for every preview.
	/// </summary>
	public UIShopWeaponShowMenu()
	{
		this.progressBuilder = new StringBuilder(512);
		coinType = 1;
		activeFingerId = -1;
		previewObject = null;
		weaponPosition = new Vector3(4.14f, 1.66f, 0.13f);
		weaponRotation = new Vector3(-15f, 0f, 0f);
		touchStartPosition = Vector2.zero;
		sourceState = MenuUIManager.UIState.NONE;
	}

	/// <summary>
	/// Subscribes both page handlers to the manager's events; OnDestroy removes the same two, so
	/// the singleton keeps no handler of a destroyed page.
	/// </summary>
	private void Awake()
	{

		MenuUIManager manager = SingletonUnity<MenuUIManager>.Instance;
		manager.ExitState += new Action<MenuUIManager.UIState, int>(this.ExitState);
		manager.EnterFourParmState += new Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(this.EnterState1);
		itemPool = new ItemPool();
	}

	/// <summary>
	/// Revokes the trial weapon saved under "CurrentTry", if any, by setting its state back to 0
	/// and, if it is the one in use, falling back to "Rifile_1_A". It runs on Start and before each
	/// new trial, so at most one trial weapon is owned at a time.
	/// </summary>
	public void DropTryItem()
	{
		if (PlayerPrefs.HasKey("CurrentTry"))
		{
			string tryName = PlayerPrefs.GetString("CurrentTry");
			// State 0 marks the weapon as not owned again; the rest of the page treats any state
			// of 1 or more as owned.
			PlayerDataManager.SaveWeaponState(tryName, 0L);
			PlayerPrefs.DeleteKey("CurrentTry");
			// Checked after the revoke so an equipped trial weapon does not stay in use; the
			// fallback name is written straight to the current_use_weapon_ key.
			if (PlayerDataManager.GetCurrentUseWeapon() == tryName)
				PlayerPrefs.SetString("current_use_weapon_", "Rifile_1_A");

		}

		UnityEngine.Debug.Log("枪没了");
	}

	/// <summary>
	/// Builds the trial data in a fixed order: fill the candidate range, draw picks once per
	/// install, rebuild the five names from saved indices, seed missing per-weapon counts, then
	/// revoke any leftover trial.
	/// </summary>
	private void Start()
	{
		TryBtn.gameObject.SetActive(false);

		tryItemRangeList.Add("Rifile_2_A");
		tryItemRangeList.Add("Rifile_2_B");
		tryItemRangeList.Add("Rifile_2_S1");
		tryItemRangeList.Add("Shotgun_2_A");
		tryItemRangeList.Add("Shotgun_2_S1");
		tryItemRangeList.Add("AR_2_A");
		tryItemRangeList.Add("AR_2_B");
		tryItemRangeList.Add("Rocket_1_A");
		tryItemRangeList.Add("Special_1");
		tryItemRangeList.Add("Special_2");

		UnityEngine.Debug.Log("IsFristRadom == " + PlayerPrefs.GetInt("IsFristRadom"));

		// GetInt yields 0 for a missing key, so the draw happens on the first run only; later runs
		// reuse the stored indices.
		if (PlayerPrefs.GetInt("IsFristRadom") == 0)
		{
			RandomTryItem();
			PlayerPrefs.SetInt("IsFristRadom", 1);
		}
		tryItemNameList.Clear();
		// On a first run RandomTryItem has just stored all five keys, so these reads always find
		// the drawn values.
		count1 = PlayerPrefs.GetInt("sochocount1");
		count2 = PlayerPrefs.GetInt("sochocount2");
		count3 = PlayerPrefs.GetInt("sochocount3");
		count4 = PlayerPrefs.GetInt("sochocount4");
		count5 = PlayerPrefs.GetInt("sochocount5");

		// Example: saved indices 1, 2, 5, 7 and 8 give Rifile_2_B, Rifile_2_S1, AR_2_A, Rocket_1_A
		// and Special_1.
		tryItemNameList.Add(tryItemRangeList[count1]);
		tryItemNameList.Add(tryItemRangeList[count2]);
		tryItemNameList.Add(tryItemRangeList[count3]);
		tryItemNameList.Add(tryItemRangeList[count4]);
		tryItemNameList.Add(tryItemRangeList[count5]);
		// Counts are seeded for all ten candidates, not just the five current picks.
		foreach (var item in tryItemRangeList)
		{
			if (!PlayerPrefs.HasKey(item + "TryTimes"))
			{
				PlayerPrefs.SetInt(item + "TryTimes", tryTimes);
			}
		}

		// Any trial left in PlayerPrefs is revoked here, so a trial lasts only until this page
		// starts again.
		DropTryItem();
		HideShowTryBtn();
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper one, so each pick is one of two neighbouring
	/// indices: count1 is 0 or 1, and so on up to count5, which is 8 or 9. The picks are saved, but
	/// tryItemNameList is rebuilt only in Start.
	/// </summary>
	public void RandomTryItem()
	{
		count1 = UnityEngine.Random.Range(0, 2);
		count2 = UnityEngine.Random.Range(2, 4);
		count3 = UnityEngine.Random.Range(4, 6);
		count4 = UnityEngine.Random.Range(6, 8);
		count5 = UnityEngine.Random.Range(8, 10);
		PlayerPrefs.SetInt("sochocount1", count1);
		PlayerPrefs.SetInt("sochocount2", count2);
		PlayerPrefs.SetInt("sochocount3", count3);
		PlayerPrefs.SetInt("sochocount4", count4);
		PlayerPrefs.SetInt("sochocount5", count5);
	}

	/// <summary>
	/// The button shows only for a trial-eligible weapon the player does not own (state below 1), and
	/// only while both that weapon's own count and the global refresh count are above zero.
	/// </summary>
	public void HideShowTryBtn()
	{
		// TryItem saves state 1 for the trial weapon, so it fails the state test here and the
		// button stays hidden while the trial lasts.
		if (tryItemNameList.Contains(currentWeaponName) && PlayerDataManager.GetWeaponState(this.currentWeaponName) < 1L)
		{
			if (PlayerPrefs.GetInt(currentWeaponName + "TryTimes") <= 0 || RefreshMgr.Instance.GetLeftRefreshTimes() <= 0)
			{
				TryBtn.gameObject.SetActive(false);
			}
			else
			{
				TryBtn.gameObject.SetActive(true);
			}
		}
		else
		{
			TryBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Replays the equip UI for the name that ClickBuyOrUse last stored under string_0.
	/// </summary>
	void ReEquip()
	{
		if (PlayerPrefs.HasKey("string_0"))
			TryItemParemeter(PlayerPrefs.GetString("string_0"));
	}

	private void CancelClick(object param)
	{

	}

	/// <summary>
	/// When the shooting guide is active, it points the guide at the buy/equip panel and picks the
	/// buy or equip step from ownership. It then locks the top menu at level 2, freezes scrolling
	/// and centering so the selection cannot change, and forces currency 0. From then on
	/// isGuideActive blocks upgrading, currency switching and preview taps.
	/// </summary>
	private void CheckGameHelper()
	{
		isGuideActive = SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE);
		if (isGuideActive)
		{
			SingletonUnity<GameHelperManager>.Instance.AddPanel(BuyOrUseGameObject, 14);
			if (PlayerDataManager.GetWeaponState(currentWeaponName) < 1L)
			{
				SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_BUY_WEAPON_STATE);
			}
			else
			{
				SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_STATE, true);
			}
			SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
			uiScrollView.enabled = false;
			UICenterOnChild center = uiGridObject.GetComponent<UICenterOnChild>();
			if (center != null)
			{
				center.enabled = false;
			}
			coinType = 0;
			this.TwoCostSelect[coinType].alpha = 0.5f;
			this.TwoCostSelect[1 - coinType].alpha = 0f;
		}
	}

	/// <summary>
	/// Detects a tap on the 3D preview: the press must start on a layer 13 collider and the release
	/// must land on one too. In the full preview (useWeaponCamera), a release within 20 screen
	/// units of the start goes back to the previous state, so rotating drags do not close it.
	/// Otherwise a tap opens Show3DWeaponTwoState. Android reads touches; other platforms read the
	/// left mouse button.
	/// </summary>
	private void Click3DEvent(bool useWeaponCamera)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					if (touches[i].phase == TouchPhase.Began && !UICamera.UseTouch(touches[i].fingerId) && SingletonUnity<MenuUIManager>.Instance.InputEnabled && SingletonUnity<UITopMenu>.Instance.NoDialogOpen)
					{
						// Only one finger is tracked; other presses are ignored until the tracked
						// one ends.
						if (activeFingerId == -1 && isClickGameObject(touches[i].position, useWeaponCamera))
						{
							activeFingerId = touches[i].fingerId;
							touchStartPosition = touches[i].position;
						}
					}
					// On release, compares fingerId with activeFingerId, which holds the finger id set
					// on touch begin (a touch's index in the array can change as other fingers lift).
					if (touches[i].phase == TouchPhase.Ended || touches[i].phase == TouchPhase.Canceled)
					{
						if (touches[i].fingerId == activeFingerId)
						{
							if (isClickGameObject(touches[i].position, useWeaponCamera))
							{
								if (useWeaponCamera)
								{
									// Squared distance avoids a square root: a move of 12 by 15
									// gives 144 + 225 = 369, under 400, so it counts as a tap.
									if (Vector2.SqrMagnitude(touchStartPosition - touches[i].position) < 20 * 20)
									{
										SingletonUnity<MenuUIManager>.Instance.BackPreState();
									}
								}
								else if (SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.SpecialOfferWeaponState)
								{
									SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.Show3DWeaponTwoState);
								}
								else
								{
									SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.Show3DWeaponTwoState);
								}
							}
							// Cleared whether or not the release hit the preview, so a drag that
							// ends off the weapon still frees tracking.
							activeFingerId = -1;
						}
					}
				}
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0) && isClickGameObject(Input.mousePosition, useWeaponCamera))
			{
				touchStartPosition = Input.mousePosition;
				// The mouse has no finger id, so 1 stands for a press that began on the preview.
				activeFingerId = 1;
			}
			if (Input.GetMouseButtonUp(0))
			{

				if (isClickGameObject(Input.mousePosition, useWeaponCamera) && activeFingerId == 1)
				{
					if (useWeaponCamera)
					{
						if (Vector2.SqrMagnitude(touchStartPosition - new Vector2(Input.mousePosition.x, Input.mousePosition.y)) < 20 * 20)
						{
							SingletonUnity<MenuUIManager>.Instance.BackPreState();
						}
					}
					else if (SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.SpecialOfferWeaponState)
					{
						SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.Show3DWeaponTwoState);
					}
					else
					{
						SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.Show3DWeaponTwoState);
					}
				}
				// Reset on every left-button release, hit or not.
				activeFingerId = -1;
			}
		}
	}

	/// <summary>
	/// Buys the weapon when it is not owned, otherwise equips it. Buying charges through UseCoins,
	/// where a negative result is the shortfall: left -150 opens the buy-coin dialog with 150. A
	/// successful buy saves state 1 and marks the grid entry but does not equip. A second press
	/// reaches the equip branch, which goes through setCurrentUse and disables the button.
	/// </summary>
	public void ClickBuyOrUse()
	{
		currentWeaponTable = DataManager.GetWeaponTableData(currentWeaponName);
		if (PlayerDataManager.GetWeaponState(currentWeaponName) < 1L)
		{
			int left = this.UseCoins(this.currentWeaponTable.CurrentData);
			if (left < 0)
			{
				SingletonUnity<UITopMenu>.Instance.OpenBuyCoinDialog(this.coinType, -left);
			}
			else
			{
				BuyOrUseLabel.text = LocalizationText.GetLocalizeTextByKey("Equip");
				// Null data with state 0 replaces the price with the Owned text.
				UpdateLabelInfo(0, null, coinType);
				NGUITools.SetActive(UpgradeButton, true);
				PlayerDataManager.SaveWeaponState(currentWeaponName, 1L);
				// Alpha 1 marks the entry bought just now; InitItem draws owned entries at 0.5.
				this.selectedItem.transform.Find("OwnedFlag").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
				{
					SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_STATE, true);
				}
				SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_WEAPON_PURCHASE);
				Singleton<AchievementManager>.Instance.AddAchievementBuyWeapon(currentWeaponTable);
				UnityEngine.Debug.Log(coinType);
				string eventName = "weapon_buy_" + ConisTypeStr[coinType];
				eventName = this.currentWeaponName + "_sales";
				if (sourceState == MenuUIManager.UIState.UnknowState)
				{
					PackageData packageData = this.currentPackage;
					if (packageData != null && this.currentWeaponName == packageData.weaponName)
					{
						string extend = "Time";
						if (packageData.limitTime > 0)
						{
							DateTime firstStartGameTime = PlayerDataManager.GetFirstStartGameTime(packageData.limitTime);
							if (firstStartGameTime >= DateTime.UtcNow)
							{
								TimeSpan timeSpan = firstStartGameTime - DateTime.UtcNow;
								extend = extend + "_" + timeSpan.TotalHours.ToString();
							}
						}

					}
				}
				// UpdateLabelInfo ran HideShowTryBtn before the state was saved, so the button is
				// hidden here directly.
				TryBtn.gameObject.SetActive(false);

				UnityEngine.Debug.Log("装备成功");
			}
		}
		else
		{
			setCurrentUse(currentWeaponName);
			// string_0 keeps the last name equipped from this page, for ReEquip.
			UnityEngine.PlayerPrefs.SetString("string_0", currentWeaponName);
			UnityEngine.Debug.Log("//储存这个string_0 一直刷新");
			UpdateLabelInfo(1, null, coinType);
			if (SingletonUnity<GameHelperManager>.Instance.IsHelpIndexState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_STATE))
			{
				SingletonUnity<GameHelperManager>.Instance.AddPanel(SingletonUnity<UITopMenu>.Instance.BackBtn, 14);
				SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_RETURN_STATE);
				// Moves the guide on to the Back step: the top menu's back button is registered
				// with the guide and the lock is lowered to 1.
				SingletonUnity<UITopMenu>.Instance.LockLevel = 1;
			}
			BuyOrUseLabel.text = LocalizationText.GetLocalizeTextByKey("Equiped");
			SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_WEAPON_EQUIP);
			BuyOrUseButton.enabled = false;
		}
	}

	/// <summary>
	/// TryItem is the completion callback of the SDK video, so the trial is granted only when that
	/// callback runs.
	/// </summary>
	public void TryByPlayVideo()
	{
		CytarenSdk.PlayVideo(TryItem);
	}

	/// <summary>
	/// Grants a temporary trial. Any earlier trial is revoked first and an owned weapon returns
	/// early; otherwise one global refresh and one of this weapon's counts are spent (TryTimes 10
	/// becomes 9). It saves state 1 and records the name under CurrentTry so DropTryItem can revoke
	/// it. The rest mirrors a purchase, and TryData is flagged as trying.
	/// </summary>
	public void TryItem()
	{

		DropTryItem();
		// DropTryItem runs before this check, so trying the same weapon again revokes it and
		// grants it anew, spending another count rather than returning here.
		if (PlayerDataManager.GetWeaponState(this.currentWeaponName) > 0L)
			return;


		if (PlayerPrefs.GetInt(currentWeaponName + "TryTimes") <= 0 || RefreshMgr.Instance.GetLeftRefreshTimes() <= 0)
		{
			TryBtn.gameObject.SetActive(false);
			return;
		}
		RefreshMgr.Instance.RefreshTimes();
		PlayerDataManager.SaveWeaponState(this.currentWeaponName, 1L);
		UnityEngine.PlayerPrefs.SetString("CurrentTry", currentWeaponName);
		UnityEngine.PlayerPrefs.SetInt(currentWeaponName + "TryTimes", UnityEngine.PlayerPrefs.GetInt(currentWeaponName + "TryTimes") - 1);
		// Runs after the count drops and state becomes 1, which hides the button for this weapon.
		HideShowTryBtn();
		UnityEngine.Debug.Log("本件武器的次数： " + UnityEngine.PlayerPrefs.GetInt(currentWeaponName + "TryTimes"));
		UnityEngine.Debug.Log("总剩余次数： " + RefreshMgr.Instance.GetLeftRefreshTimes());

		UnityEngine.Debug.Log(currentWeaponName);

		BuyOrUseLabel.text = LocalizationText.GetLocalizeTextByKey("Equip");
		UpdateLabelInfo(0, null, coinType);
		NGUITools.SetActive(UpgradeButton, true);
		PlayerDataManager.SaveWeaponState(this.currentWeaponName, 1L);
		this.selectedItem.transform.Find("OwnedFlag").gameObject.GetComponent<UISprite>().alpha = 1f;
		if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
		{
			SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_STATE, true);
		}
		SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_WEAPON_PURCHASE);
		string eventName = "weapon_buy_" + ConisTypeStr[coinType];
		eventName = this.currentWeaponName + "_sales";
		if (sourceState == MenuUIManager.UIState.UnknowState)
		{
			PackageData packageData = this.currentPackage;
			if (packageData != null && this.currentWeaponName == packageData.weaponName)
			{
				string extend = "Time";
				if (packageData.limitTime > 0)
				{
					DateTime firstStartGameTime = PlayerDataManager.GetFirstStartGameTime(packageData.limitTime);
					if (firstStartGameTime >= DateTime.UtcNow)
					{
						TimeSpan timeSpan = firstStartGameTime - DateTime.UtcNow;
						extend = extend + "_" + timeSpan.TotalHours.ToString();
					}
				}

			}
		}
		TryData.SetIsTrying(true);
	}

	/// <summary>
	/// Applies the equip branch of ClickBuyOrUse to a given name, without writing string_0 or
	/// registering the back button with the guide.
	/// </summary>
	public void TryItemParemeter(string weaponName)
	{
		setCurrentUse(weaponName);
		UpdateLabelInfo(1, null, coinType);
		if (SingletonUnity<GameHelperManager>.Instance.IsHelpIndexState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_STATE))
		{
			SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_RETURN_STATE);
			SingletonUnity<UITopMenu>.Instance.LockLevel = 1;
		}
		BuyOrUseLabel.text = LocalizationText.GetLocalizeTextByKey("Equiped");
		SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_WEAPON_EQUIP);
		BuyOrUseButton.enabled = false;
	}

	/// <summary>
	/// Opens the upgrade page with this page as its return state and an item value chosen by type:
	/// 6 for ORV, 5 for TVG, 4 otherwise. It relies on CreateWeapon having set currentWeaponTable
	/// and does nothing during the guide or outside the two shop states.
	/// </summary>
	public void ClickUpgrade()
	{
		if (!isGuideActive)
		{
			if (SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.ShopShowWeaponState || SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.SpecialOfferWeaponState)
			{
				int upgradeItem = 4;
				if (currentWeaponTable.BaseData.weaponType == WeaponData.WeaponType.ORV)
				{
					upgradeItem = 6;
				}
				else if (currentWeaponTable.BaseData.weaponType == WeaponData.WeaponType.TVG)
				{
					upgradeItem = 5;
				}
				SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, MenuUIManager.UIState.ShopShowWeaponState, null, upgradeItem);
			}
		}
	}

	/// <summary>
	/// Shows one weapon. It stores the name and table, binds the current-use pair for the type, and
	/// sets the button and price from ownership and equip state. It then closes the full preview if
	/// it is open, and either spawns the model or, when the asset cannot load yet, starts a
	/// download that DownLoadFinish completes.
	/// </summary>
	private void CreateWeapon(string weaponName)
	{
		this.currentWeaponName = weaponName;
		this.currentWeaponTable = DataManager.GetWeaponTableData(weaponName);
		if (this.currentWeaponTable.BaseData.weaponType == WeaponData.WeaponType.ORV)
		{
			this.getCurrentUse = new Func<string>(PlayerDataManager.GetCurrentUseTruck);
			this.setCurrentUse = new Action<string>(PlayerDataManager.SetCurrentUseTruck);
		}
		else if (this.currentWeaponTable.BaseData.weaponType == WeaponData.WeaponType.TVG)
		{
			this.getCurrentUse = new Func<string>(PlayerDataManager.GetCurrentUseVision);
			this.setCurrentUse = new Action<string>(PlayerDataManager.SetCurrentUseVision);
		}
		else
		{
			this.getCurrentUse = new Func<string>(PlayerDataManager.GetCurrentUseWeapon);
			this.setCurrentUse = new Action<string>(PlayerDataManager.SetCurrentUseWeapon);
		}
		string assetName = this.currentWeaponTable.CurrentData.weaponName;
		// For unowned items the button depends on IsCanBuy. The price comes from CurrentData,
		// which is also the source of the asset name.
		if (PlayerDataManager.GetWeaponState(weaponName) < 1L)
		{
			if (this.IsCanBuy())
			{
				this.BuyOrUseButton.enabled = true;
			}
			else
			{
				this.BuyOrUseButton.enabled = false;
			}
			NGUITools.SetActive(this.UpgradeButton, false);
			this.BuyOrUseLabel.text = LocalizationText.GetLocalizeTextByKey("Buy");
			this.UpdateLabelInfo(0, this.currentWeaponTable.CurrentData, this.coinType);
		}
		else
		{
			NGUITools.SetActive(this.UpgradeButton, true);
			// Equip status is read through the type-specific getter, so a truck is compared with
			// the current truck rather than the current weapon.
			if (this.getCurrentUse() == weaponName)
			{
				this.BuyOrUseButton.enabled = false;
				this.BuyOrUseLabel.text = LocalizationText.GetLocalizeTextByKey("Equiped");
				this.UpdateLabelInfo(1, null, this.coinType);
			}
			else
			{
				this.UpdateLabelInfo(0, null, this.coinType);
				this.BuyOrUseButton.enabled = true;
				this.BuyOrUseLabel.text = LocalizationText.GetLocalizeTextByKey("Equip");
			}
		}
		if (SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.Show3DWeaponTwoState)
		{
			SingletonUnity<MenuUIManager>.Instance.BackPreState();
		}
		// While the asset cannot load, stats show at once, upgrade is hidden and buy is disabled
		// for as long as a download runs.
		if (!SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(assetName))
		{
			this.ShowWeaponInfo();
			NGUITools.SetActive(this.UpgradeButton, false);
			SingletonUnity<MenuUIManager>.Instance.DestroyWeapon();
			NGUITools.SetActive(this.DownLoadObejct, true);
			this.downloadAsset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(assetName);
			if (this.downloadAsset != null)
			{
				this.downloadAsset.DownLoad(null, new Action<AssetBase>(this.DownLoadFinish), true);
				this.BuyOrUseButton.enabled = false;
			}
		}
		else
		{
			NGUITools.SetActive(this.DownLoadObejct, false);
			SingletonUnity<MenuUIManager>.Instance.ShopCreateWeapon(this.currentWeaponTable, this.weaponPosition, this.weaponRotation, 1f);
			this.ShowWeaponInfo();
		}
	}

	/// <summary>
	/// Called through Invoke 0.1 s after InitItem, so the list centers again once the grid layout
	/// has settled; the shop may have been left (ExitState drops the selection) by then.
	/// </summary>
	private void Delay()
	{
		if (this.selectedItem != null) this.centerOnChild.CenterOn(this.selectedItem.transform);
	}

	/// <summary>
	/// Ignores results for an asset the player has scrolled away from, and results that arrive
	/// while this page is inactive. On success it spawns the preview, enables buy if IsCanBuy
	/// allows and shows upgrade if the weapon is owned. Any failure other than a cancel opens a
	/// dialog whose Yes retries through YesClick.
	/// </summary>
	private void DownLoadFinish(AssetBase asset)
	{
		if (asset.AssetName == this.currentWeaponTable.CurrentData.weaponName && base.gameObject != null && base.gameObject.active)
		{
			if (asset.Error == DownLoadManager.ErrorCode.OK)
			{
				SingletonUnity<MenuUIManager>.Instance.ShopCreateWeapon(this.currentWeaponTable, this.weaponPosition, this.weaponRotation, 1f);
				if (this.IsCanBuy())
				{
					this.BuyOrUseButton.enabled = true;
				}
				if (PlayerDataManager.GetWeaponState(this.currentWeaponTable.BaseData.tableName) > 0L)
				{
					NGUITools.SetActive(this.UpgradeButton, true);
				}
				NGUITools.SetActive(this.DownLoadObejct, false);
			}
			else if (asset.Error != DownLoadManager.ErrorCode.Canceled)
			{
				SingletonUnity<MenuUIManager>.Instance.OpenDialog(new Action<object>(this.YesClick), new Action<object>(this.CancelClick), new object[]
				{
					0
				});
			}
		}
	}

	/// <summary>
	/// Handles page entries. Entries to the upgrade, Show3DWeaponOne and loading states are
	/// ignored. For the two shop states, typeParam picks the weapon type and extraParam is a
	/// PackageData when coming from UnknowState or a grid index from any other state. Entering
	/// Show3DWeaponTwoState plays the list fade in reverse.
	/// </summary>
	private void EnterState1(MenuUIManager.UIState newState, MenuUIManager.UIState fromState, object typeParam, object extraParam)
	{
		switch (newState)
		{
			case MenuUIManager.UIState.ShopWeaponUpgradeState:
			case MenuUIManager.UIState.Show3DWeaponOneState:
			case MenuUIManager.UIState.LoadingState:
				return;
			case MenuUIManager.UIState.ShopShowWeaponState:
			case MenuUIManager.UIState.SpecialOfferWeaponState:
				this.sourceState = fromState;
				if (typeParam != null)
				{
					// Unboxing needs an int; a null typeParam keeps the type from the previous
					// entry.
					this.weaponTypeIndex = (int)typeParam;
				}
				if (fromState == MenuUIManager.UIState.UnknowState)
				{
					if (extraParam != null)
					{
						this.currentPackage = (PackageData)extraParam;
					}
					// currentPackage is read even when extraParam is null, so entering from
					// UnknowState needs a package from this entry or an earlier one.
					this.packageWeaponName = this.currentPackage.weaponName;
				}
				else
				{
					if (extraParam != null)
					{
						this.enterSelectIndex = (int)extraParam;
					}
				}
				// The fields above must be set first, because InitItem reads sourceState,
				// enterSelectIndex and packageWeaponName.
				this.InitItem(this.weaponTypeIndex);
				this.CheckGameHelper();
				SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
				return;
			case MenuUIManager.UIState.Show3DWeaponTwoState:
				TweenAlphaScripts.PlayReverse();
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// Leaving either shop state returns grid entries to the pool and clears the selection, which
	/// Delay and FinishSelect check against null.
	/// </summary>
	private void ExitState(MenuUIManager.UIState state, int value)
	{
		switch (state)
		{
			case MenuUIManager.UIState.ShopShowWeaponState:
			case MenuUIManager.UIState.SpecialOfferWeaponState:
				this.itemPool.RecyleItem(this.itemObjects);
				this.itemObjects.Clear();
				this.selectedItem = null;
				if (this.previewObject != null)
				{
					UnityEngine.Object.Destroy(this.previewObject);
					this.previewObject = null;
				}
				break;
		}
	}

	/// <summary>
	/// UICenterOnChild calls this when centering stops; if a different entry is now centered, it
	/// becomes the selection and CreateWeapon shows it. A null selection, as after ExitState, is
	/// left alone.
	/// </summary>
	public void FinishSelect()
	{
		if (this.selectedItem != this.centerOnChild.centeredObject && this.selectedItem != null)
		{
			this.selectedItem = this.centerOnChild.centeredObject;
			this.currentIndex = this.GetIndex(this.selectedItem);
			this.CreateWeapon(this.weaponNames[this.currentIndex]);
			SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_WEAPON_SELECT);
		}
	}

	/// <summary>
	/// Returns the position in itemObjects, which matches weaponNames because InitItem adds one
	/// entry per name in order; returns -1 when the object is absent.
	/// </summary>
	public int GetIndex(GameObject item)
	{
		for (int i = 0; i < this.itemObjects.Count; i++)
		{
			if (this.itemObjects[i] == item)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Rebuilds the grid unless the page is returning from the full preview, where it only fades
	/// the list back in. Each name gets a pooled item with its display name, owned flag and
	/// discount badge. From the upgrade, mission or weapon screens the saved index is selected;
	/// from a package, the package weapon; otherwise the first entry.
	/// </summary>
	public void InitItem(int weaponType)
	{
		NGUITools.SetActive(this.DownLoadObejct, false);
		if (sourceState == MenuUIManager.UIState.Show3DWeaponTwoState)
		{
			TweenAlphaScripts.Play();
		}
		else
		{
			this.weaponNames = DataManager.GetWeaponNameList((WeaponData.WeaponType)weaponType);
			this.itemPool.SetActive(false);
			string itemName = "WeaponUpgradeItem";
			UIGrid grid = this.uiGridObject.GetComponent<UIGrid>();
			this.centerOnChild = this.uiGridObject.GetComponent<UICenterOnChild>();
			this.itemObjects.Clear();
			// Detaches the old entries from the grid transform before pooled items are attached
			// again.
			this.uiGridObject.transform.DetachChildren();
			bool packageWeaponFound = false;
			for (int i = 0; i < this.weaponNames.Count; i++)
			{
				GameObject item = NGUITools.AddMyChild(this.uiGridObject, this.itemPool.GetItem(itemName));
				item.name = "WeaponItem" + i;
				this.itemObjects.Add(item);
				UILabel nameLabel = item.transform.Find("UIWeaponClassALabel").gameObject.GetComponent<UILabel>();
				WeaponData weaponData = DataManager.GetWeaponTableData(this.weaponNames[i]).CurrentData;
				nameLabel.text = weaponData.GetGunDisplayName();
				if (PlayerDataManager.GetWeaponState(this.weaponNames[i]) > 0L)
				{
					item.transform.Find("OwnedFlag").gameObject.GetComponent<UISprite>().alpha = 0.5f;
					item.transform.Find("Discount").gameObject.GetComponent<UISprite>().alpha = 0f;
				}
				else
				{
					item.transform.Find("OwnedFlag").gameObject.GetComponent<UISprite>().alpha = 0f;
					if (weaponData.discountType > -1)
					{
						item.transform.Find("Discount").gameObject.GetComponent<UISprite>().alpha = 1f;
						// discountAmount is the price factor (UseCoins), so 0.8 shows "20 % off", with
						// spacing set by the current culture.
						item.transform.Find("Discount/Label").gameObject.GetComponent<UILabel>().text = (1f - weaponData.discountAmount).ToString("p0") + " off";
					}
					else
					{
						item.transform.Find("Discount").gameObject.GetComponent<UISprite>().alpha = 0f;
					}
				}
				if (this.sourceState == MenuUIManager.UIState.ShopWeaponUpgradeState || this.sourceState == MenuUIManager.UIState.ShowMissionState || this.sourceState == MenuUIManager.UIState.ShowWeaponState)
				{
					// Reassigned on every pass, which undoes the first-entry fallback taken at i
					// 0. Example: with enterSelectIndex 3, item 0 is picked first, currentIndex
					// returns to 3 at i 1, and item 3 is selected at i 3.
					this.currentIndex = this.enterSelectIndex;
					if (i == this.currentIndex)
					{
						this.selectedItem = item;
					}
				}
				else if (this.sourceState == MenuUIManager.UIState.UnknowState && this.weaponNames[i] == this.packageWeaponName)
				{
					packageWeaponFound = true;
					this.selectedItem = item;
					this.currentIndex = i;
				}
				if (this.selectedItem == null)
				{
					this.selectedItem = item;
					this.currentIndex = i;
				}
			}
			NGUITools.MarkParentAsChanged(this.uiGridObject);
			// Logged once after the loop when no name matched the package weapon; the first entry
			// stays selected.
			if (!packageWeaponFound && this.sourceState == MenuUIManager.UIState.UnknowState)
			{
				UnityEngine.Debug.LogError("Weapon Name Erro!!!!!");
			}
			this.centerOnChild.onFinished = new SpringPanel.OnFinished(this.FinishSelect);
			grid.Reposition();
			this.centerOnChild.onFinished = new SpringPanel.OnFinished(this.FinishSelect);
			this.centerOnChild.CenterOn(this.selectedItem.transform);
			this.Invoke("Delay", 0.1f);
			this.CreateWeapon(this.weaponNames[this.currentIndex]);
		}

	}

	/// <summary>
	/// Only a package entry can block buying. A single-item package that names a weapon allows it;
	/// any other package allows it only when isHaveBuy is set. With no package, or from any other
	/// source, buying is allowed.
	/// </summary>
	public bool IsCanBuy()
	{
		if (this.sourceState == MenuUIManager.UIState.UnknowState)
		{
			PackageData packageData = this.currentPackage;
			if (packageData != null)
			{
				if (packageData.packageCount == 1 && !string.IsNullOrEmpty(packageData.weaponName))
				{
					return true;
				}
				if (!packageData.isHaveBuy)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Uses the main camera, or the weapon camera for the full preview, and counts a hit only when
	/// the nearest collider struck is on layer 13.
	/// </summary>
	private bool isClickGameObject(Vector3 screenPosition, bool useWeaponCamera)
	{
		RaycastHit hit = default(RaycastHit);
		int layer = 13;
		Camera camera = UnityEngine.Camera.main;
		if (useWeaponCamera)
		{
			camera = SingletonUnity<MenuUIManager>.Instance.WeaponCameraTransform.GetComponent<Camera>();
		}
		return this.Raycast(camera, screenPosition, out hit) && hit.collider.gameObject.layer == layer;
	}

	/// <summary>
	/// True when no guide is running, or when the guide's mType equals helpType.
	/// </summary>
	private bool isGameHelpeOk(int helpType)
	{
		return !this.isGuideActive || SingletonUnity<GameHelperManager>.Instance.mType == helpType;
	}

	private void OnDestroy()
	{
		// HasInstance guards against touching the manager after it has been destroyed at shutdown.
		if (SingletonUnity<MenuUIManager>.HasInstance)
		{
			MenuUIManager exitManager = SingletonUnity<MenuUIManager>.Instance;
			exitManager.ExitState = (Action<MenuUIManager.UIState, int>)Delegate.Remove(exitManager.ExitState, new Action<MenuUIManager.UIState, int>(this.ExitState));
			MenuUIManager enterManager = SingletonUnity<MenuUIManager>.Instance;
			enterManager.EnterFourParmState = (Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>)Delegate.Remove(enterManager.EnterFourParmState, new Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(this.EnterState1));
		}
		this.itemPool.Destroy();
	}

	/// <summary>
	/// The ray length is the far clip distance minus the near one, and the mask is the camera's
	/// culling mask, so only layers that camera draws can be hit.
	/// </summary>
	private bool Raycast(Camera camera, Vector3 screenPosition, out RaycastHit hit)
	{
		Ray ray = camera.ScreenPointToRay(screenPosition);
		return Physics.Raycast(ray, out hit, camera.farClipPlane - camera.nearClipPlane, camera.cullingMask);
	}

	/// <summary>
	/// Selects currency 0 and moves the highlight; during the guide the choice stays as
	/// CheckGameHelper set it.
	/// </summary>
	public void SetSelectOne()
	{
		if (!isGuideActive)
		{
			coinType = 0;
			this.TwoCostSelect[coinType].alpha = 0.5f;
			this.TwoCostSelect[1 - coinType].alpha = 0f;
		}
	}

	public void SetSelectTwo()
	{
		if (!isGuideActive)
		{
			coinType = 1;
			this.TwoCostSelect[coinType].alpha = 0.5f;
			this.TwoCostSelect[1 - coinType].alpha = 0f;
		}
	}

	/// <summary>
	/// Fills the stat panel from CurrentData. ORV and TVG use the two-row panel; other types use
	/// the seven-row weapon panel. Shock, frequency and Shake are shown as one minus the value in
	/// percent, so a shock of 0.25 shows 75 %.
	/// </summary>
	public void ShowWeaponInfo()
	{
		WeaponData weaponData = currentWeaponTable.CurrentData;
		weaponNameLabel.text = weaponData.GetGunDisplayName();
		if (weaponData.weaponType == WeaponData.WeaponType.ORV)
		{
			NGUITools.SetActive(UIWeaponInfoGameObject, false);
			NGUITools.SetActive(UIOtherWeaponInfoGameObject, true);
			OtherWeaponItemLabel[0].text = (1f - weaponData.shock).ToString("p0");
			OtherWeaponItemLabel[1].text = (1f - weaponData.frequency).ToString("p0");
			OtherWeaponIconSprite[0].spriteName = "icon_8";
			OtherWeaponIconSprite[1].spriteName = "icon_9";
			OtherWeaponNameLabel[0].text = LocalizationText.GetLocalizeTextByKey("Damper");
			OtherWeaponNameLabel[1].text = LocalizationText.GetLocalizeTextByKey("Spring");
			OtherWeaponContensLabel[0].text = LocalizationText.GetLocalizeTextByKey("DamperDetail");
			OtherWeaponContensLabel[1].text = LocalizationText.GetLocalizeTextByKey("SpringDetail");
		}
		else if (weaponData.weaponType == WeaponData.WeaponType.TVG)
		{
			NGUITools.SetActive(UIWeaponInfoGameObject, false);
			NGUITools.SetActive(UIOtherWeaponInfoGameObject, true);
			OtherWeaponItemLabel[0].text = weaponData.batteryLife.ToString() + "s";
			OtherWeaponItemLabel[1].text = weaponData.PutOnTime.ToString() + "s";
			OtherWeaponIconSprite[0].spriteName = "icon_10";
			OtherWeaponIconSprite[1].spriteName = "icon_11";
			OtherWeaponNameLabel[0].text = LocalizationText.GetLocalizeTextByKey("Duration");
			OtherWeaponNameLabel[1].text = LocalizationText.GetLocalizeTextByKey("ASpeed");
			OtherWeaponContensLabel[0].text = LocalizationText.GetLocalizeTextByKey("DurationDetail");
			OtherWeaponContensLabel[1].text = LocalizationText.GetLocalizeTextByKey("ASpeedDetail");
		}
		else
		{
			NGUITools.SetActive(UIOtherWeaponInfoGameObject, false);
			NGUITools.SetActive(UIWeaponInfoGameObject, true);
			WeaponItemLabel[0].text = weaponData.maxDamage.ToString();
			WeaponItemLabel[1].text = weaponData.damage.ToString();
			WeaponItemLabel[2].text = (1f - weaponData.Shake).ToString("p0");
			WeaponItemLabel[3].text = weaponData.maxPower.ToString();
			WeaponItemLabel[4].text = weaponData.magazineCapacity.ToString();
			float reloadTime = 0f;
			// External magazine: one load loop plus rechamber, divided by loadSpeed. Otherwise:
			// start + end + one loop per round + rechamber. Example: 0.2 + 0.3 + 0.5 × 5 + 0.4 =
			// 3.4 at loadSpeed 2 gives 1.70S.
			if (weaponData.magazinType == WeaponData.MagazineType.External)
			{
				reloadTime = (weaponData.loadLoopTime + weaponData.rechamberTime) / weaponData.loadSpeed;
			}
			else
			{
				reloadTime = weaponData.loadStartTime + weaponData.loadEndTime + weaponData.loadLoopTime * weaponData.magazineCapacity + weaponData.rechamberTime;
				reloadTime /= weaponData.loadSpeed;
			}
			WeaponItemLabel[5].text = reloadTime.ToString("F2") + "S";
			WeaponItemLabel[6].text = weaponData.Quality.ToString("p0");
			weaponDescriptionLable.text = weaponData.DisplayDescription;
		}
		weaponRegionLabel.text = weaponData.RankRegionStr;
	}

	/// <summary>
	/// Preview taps are read only outside the guide, and the full preview state switches to the
	/// weapon camera; the download readout refreshes every frame.
	/// </summary>
	private void Update()
	{
		if (SingletonUnity<MenuUIManager>.Instance.CurrentState != MenuUIManager.UIState.Show3DWeaponTwoState && !isGuideActive)
		{
			this.Click3DEvent(false);
		}
		else if (!this.isGuideActive)
		{
			this.Click3DEvent(true);
		}
		this.UpdateDownLoadProgress();
		if (UnityEngine.Input.GetKeyDown(KeyCode.A))
		{
			UnityEngine.Debug.Log( PlayerDataManager.GetWeaponState(this.currentWeaponName));
			UpdateLabelInfo(1, null, coinType);
			UnityEngine.Debug.Log(this.currentWeaponName);
		}
	}

	/// <summary>
	/// Runs while a download asset exists and the download panel is active; the builder is cleared
	/// and reused each frame. Example: Size 2,097,152 and DownloadedSize 524,288 bytes show 512.0KB
	/// / 2048.0KB.
	/// </summary>
	private void UpdateDownLoadProgress()
	{
		if (this.downloadAsset != null && this.DownLoadObejct.active)
		{
			this.progressBuilder.Length = 0;
			float totalKB = this.downloadAsset.Size / 1024f;
			float doneKB = this.downloadAsset.DownloadedSize / 1024f;
			this.progressBuilder.AppendFormat("{0:F1}KB / {1:F1}KB", doneKB, totalKB);
			this.DownLoadProgressTips.text = this.progressBuilder.ToString();
			this.DownLoadSlider.fillAmount = this.downloadAsset.Progress;
		}
	}

	/// <summary>
	/// Always runs HideShowTryBtn first. With weaponData it shows the price and sets coinType from
	/// the costs that exist: both give the two-price layout and 2, cost alone gives 0 with the
	/// money icon, cost2 alone gives 1 with the gem icon. Without data, labelState 0 shows Owned
	/// and 1 shows Equiped in a wider, centered label.
	/// </summary>
	public void UpdateLabelInfo(int labelState, WeaponData weaponData, int selectedCoin)
	{
		this.HideShowTryBtn();
		if (weaponData != null)
		{
			if (weaponData.cost > 0 && weaponData.cost2 > 0)
			{
				NGUITools.SetActive(this.TwoCostLabelObject, true);
				this.OneCostLabelObject.SetActive(false);
				this.TwoCostValueOneLabel.text = weaponData.cost.ToString();
				UnityEngine.Debug.Log(selectedCoin);
				// A selectedCoin of 2 is not a highlight index, so the existing highlight stays as
				// it was.
				if (selectedCoin < 2)
				{
					this.TwoCostSelect[selectedCoin].alpha = 0.5f;
					this.TwoCostSelect[1 - selectedCoin].alpha = 0f;
				}
				if (weaponData.discountAmount < 1f)
				{
					// CeilToInt rounds the discounted price up: cost2 99 at 0.8 is 79.2, shown as
					// 80.
					this.TwoCostValueTwoLabel.text = Mathf.CeilToInt(weaponData.cost2 * weaponData.discountAmount).ToString();
					this.TwoCostOrginLabel.text = weaponData.cost2.ToString();
					NGUITools.SetActive(this.TwoCostOrginSpriteObject, true);
				}
				else
				{
					NGUITools.SetActive(this.TwoCostOrginSpriteObject, false);
					this.TwoCostValueTwoLabel.text = weaponData.cost2.ToString();
				}
			}
			else if (weaponData.cost > 0)
			{
				NGUITools.SetActive(this.OneCostLabelObject, true);
				this.TwoCostLabelObject.SetActive(false);
				NGUITools.SetActive(this.OneCostOrginSpriteObject, false);
				this.OneCostValueLabel.text = weaponData.cost.ToString();
				this.coinType = 0;
				this.oneIconSprite.enabled = true;
				this.oneIconSprite.spriteName = "icon_money";
			}
			else if (weaponData.cost2 > 0)
			{
				NGUITools.SetActive(this.OneCostLabelObject, true);
				this.TwoCostLabelObject.SetActive(false);
				if (weaponData.discountAmount < 1f)
				{
					this.OneCostValueLabel.text = Mathf.CeilToInt(weaponData.cost2 * weaponData.discountAmount).ToString();
					this.OneCostOrginLabel.text = weaponData.cost2.ToString();
					NGUITools.SetActive(this.OneCostOrginSpriteObject, true);
				}
				else
				{
					NGUITools.SetActive(this.OneCostOrginSpriteObject, false);
					this.OneCostValueLabel.text = weaponData.cost2.ToString();
				}
				this.coinType = 1;
				this.oneIconSprite.enabled = true;
				this.oneIconSprite.spriteName = "icon_gem";
			}
			else
			{
				UnityEngine.Debug.LogError("data cost erro!!!");
			}
			if (weaponData.cost2 > 0 && weaponData.cost > 0)
			{
				// Two-price weapons end with coinType 2, which UseCoins treats as cost first with
				// cost2 as the fallback, until SetSelectOne or SetSelectTwo picks one currency.
				this.coinType = 2;
			}
			this.OneCostValueLabel.transform.localPosition = new Vector3(25f, 0f, 0f);
			this.OneCostValueLabel.width = 120;
			return;
		}
		if (labelState == 0)
		{
			NGUITools.SetActive(this.OneCostLabelObject, true);
			NGUITools.SetActive(this.OneCostOrginSpriteObject, false);
			this.oneIconSprite.enabled = false;
			this.TwoCostLabelObject.SetActive(false);
			this.OneCostValueLabel.text = LocalizationText.GetLocalizeTextByKey("Owned");
			this.OneCostValueLabel.transform.localPosition = Vector3.zero;
			this.OneCostValueLabel.width = 180;
			return;
		}
		if (labelState == 1)
		{
			NGUITools.SetActive(this.OneCostLabelObject, true);
			NGUITools.SetActive(this.OneCostOrginSpriteObject, false);
			this.oneIconSprite.enabled = false;
			this.TwoCostLabelObject.SetActive(false);
			this.OneCostValueLabel.text = LocalizationText.GetLocalizeTextByKey("Equiped");
			this.OneCostValueLabel.transform.localPosition = Vector3.zero;
			this.OneCostValueLabel.width = 180;
		}
	}

	/// <summary>
	/// Charges the price for coinType and returns what the PlayerDataManager spender returns;
	/// ClickBuyOrUse reads a negative value as a shortfall. With coinType 2, a negative cost charge
	/// falls back to the discounted cost2 and returns that result: cost2 250 at 0.9 charges 225.
	/// </summary>
	public int UseCoins(WeaponData weaponData)
	{
		if (this.coinType == 0)
		{
			return PlayerDataManager.UseCoinsOne(weaponData.cost);
		}
		if (this.coinType == 2)
		{
			int left = PlayerDataManager.UseCoinsOne(weaponData.cost);
			if (left < 0)
			{
				left = PlayerDataManager.UseCoinsTwo(Mathf.CeilToInt(weaponData.cost2 * weaponData.discountAmount));
			}
			return left;
		}
		return PlayerDataManager.UseCoinsTwo(Mathf.CeilToInt(weaponData.cost2 * weaponData.discountAmount));
	}

	/// <summary>
	/// Retries the download for the current weapon with the same finish callback and keeps buy
	/// disabled until it ends.
	/// </summary>
	private void YesClick(object param)
	{
		string assetName = this.currentWeaponTable.CurrentData.weaponName;
		this.downloadAsset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(assetName);
		this.downloadAsset.DownLoad(null, new Action<AssetBase>(this.DownLoadFinish), true);
		this.BuyOrUseButton.enabled = false;
	}
}
