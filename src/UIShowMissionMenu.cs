/*
 * Drives the region and hunt-mode selection screen. It reacts to the menu manager's enter and exit
 * events, draws the current region into one of two map pages, and slides between the pages when
 * the player steps left or right through the region list. UpdateRegionInfo draws each region after
 * checking its unlock state and local files: it either fills the four mode slots and the mission
 * info, or shows the lock and download panels. Region downloads are tracked by name in DownLoadChk
 * and are started, cancelled and retried through the asset manager. Their progress is redrawn
 * every frame while showDownloadProgress is set. Tapping a mode updates the saved selection for
 * that region and moves the highlight effect within the slots of the visible page.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UIShowMissionMenu : MonoBehaviour
{
	public UIShowMissionInfo uiShowMissionInfoScript;
	public UISprite[] RegionTipsSprite;
    public UILabel LeftRegionName;
	public GameObject[] SpritEffect;
	public GameObject[] SpritEffect2;
	public UISprite[] SpriteIcon;
	public UISprite[] SpriteLockIcon;
	public UISprite[] SpriteGameProgress;
	public GameObject UILeftGameObject;
	public GameObject UIRightGameObject;
	public UIAnchor[] MapItem;
	public GameObject UIContinueObject;
	public GameObject UIShowMissionInfoGameObject;
	public GameObject UnlockInfo;
	public GameObject ButtonDowload;
	public UILabel ButtonInfoLabel;
	public GameObject DownLoad;
	public UILabel DownLoadInfo;
	public UISprite DownLoadProgress;
	public UILabel RegionName;
	public UILabel RegionLableInfo;
	public GameObject[] MapBk;
	public GameObject[] HuntModeParents;
	public GameObject[] Map;
	public GameObject[] UnLockInfoIcon;
	public GameObject[] UnLockDownloadInfoIcon;
	public UILabel[] UnLockInfoLable;
	public UISprite[] HuntModebkSprite;
	public UILabel[] HuntModeInfo;
	public enum State
	{
		OK,
		DownLoading,
		CheckIng,
		Failure,
	}
	/// <summary>
	/// Devices whose performance level ranks below this value get the shared default map texture
	/// instead of the region's own map.
	/// </summary>
	public PerformanceManager.PerformanceLevel NeedLevel = PerformanceManager.PerformanceLevel.Low;
    /// <summary>
    /// Index of the page dot currently drawn as selected. It is -1 until UpdateRegionTips first
    /// runs, so there is no earlier dot to reset.
    /// </summary>
    private int lastRegionTipsIndex = -1;

	private int regionCout;
	/// <summary>
	/// Which of the two map pages (0 or 1) is shown now. ClickLeft and ClickRight flip it with 1 -
	/// pageIndex.
	/// </summary>
	private int pageIndex;
	private int currentDownLoad = -1;
	private int regionIndex;
	/// <summary>
	/// Horizontal offset that LateUpdate uses during a slide. It starts at the shown page's offset
	/// and ends clamped at -1 or 1.
	/// </summary>
	private float slideOffset;
	/// <summary>
	/// Cache of map textures keyed by region name. UpdateMapTexture fills it and OnDestroy unloads
	/// it.
	/// </summary>
	private Dictionary<string, Texture> MapTexture;
	/// <summary>
	/// First index into the per-slot arrays for the shown page: 0 for page 0 and 4 for page 1.
	/// </summary>
	private int pageFirstSlot;

	/// <summary>
	/// Asset list returned by the last RegionFileCheck call in UpdateRegionInfo. ClickDownLoad,
	/// YesClick and ShowLabel all act on whatever list it holds at that moment.
	/// </summary>
	private List<AssetBase> assets;
	/// <summary>
	/// Asset lists of regions whose files were missing, keyed by region name, so CancelAllDownLoad
	/// can cancel each of them.
	/// </summary>
	private Dictionary<string, List<AssetBase>> assetsPack;
	/// <summary>
	/// Used as a set of region names with a download in progress. The int value is always 1 and
	/// only the key is checked.
	/// </summary>
	private Dictionary<string, int> DownLoadChk = new Dictionary<string, int>();
	/// <summary>
	/// True only when the current region is unlocked and its files are present. Mode taps refresh
	/// the mission info only while it is true.
	/// </summary>
	private bool regionReady;
	/// <summary>
	/// -1 or 1 while LateUpdate is sliding pages, 0 when idle.
	/// </summary>
	private int slideDirection;
	private List<RegionData> regionData;
	private bool showDownloadProgress = false;
	/// <summary>
	/// Unlock flag for each of the four mode slots, filled by UpdateUnlockState from the player
	/// level.
	/// </summary>
	private bool[] isUnlock = new bool[4];
	private bool outItem;
	private bool inShotTutorial;

	/// <summary>
	/// Holds the dot sprites in their original inspector order, because ChangeRegionTips rewrites
	/// RegionTipsSprite entries to point at a subset of them.
	/// </summary>
	private UISprite[] RegionTipsSpriteClone;
	private static State state = State.OK;

	/// <summary>
	/// Anchor offsets for the mode slots, indexed first by region index and then by slot 0 to 3.
	/// UpdateCurrentMap applies one row per page.
	/// </summary>
	private Vector2 [][] offset ={ new Vector2[]{new Vector2 (-0.00003673794f, -0.08501048f), new Vector2 (-0.00003680667f, -0.08501069f),new Vector2 (-0.00003673794f, -0.08501048f), new Vector2 (-0.00003673794f, -0.08501048f)},
		new Vector2[]{new Vector2 (-0.07f, -0.08500533f), new Vector2 (0.03f, -0.13f),new Vector2 (0.1f, -0.05f), new Vector2 (-0.00003038011f, -0.08500554f)},
		new Vector2[]{new Vector2 (-0.00003673794f, -0.08501048f), new Vector2 (-0.00003680667f, -0.08501069f),new Vector2 (-0.00003673794f, -0.08501048f), new Vector2 (-0.00003673794f, -0.08501048f)},
		new Vector2[]{new Vector2 (-0.00003673794f, -0.08501048f), new Vector2 (-0.00003680667f, -0.08501069f),new Vector2 (-0.00003673794f, -0.08501048f), new Vector2 (-0.00003673794f, -0.08501048f)}};
	private List<AssetBase> assetList = new List<AssetBase>();
	/// <summary>
	/// ShowLabel reuses this builder each frame with its length reset, so no new builder is made
	/// per call.
	/// </summary>
	private StringBuilder builder = new StringBuilder(512);
	private string defaultMap = "mainmission_map";

	/// <summary>
	/// Subscribes to the menu manager's state events, which OnDestroy removes again. It also copies
	/// the dot sprites before anything reorders them.
	/// </summary>
	private void Awake()
	{
		SingletonUnity<MenuUIManager>.Instance.ExitState += this.ExitState;
		SingletonUnity<MenuUIManager>.Instance.EnterFourParmState += this.EnterState1;
		int dotCount = this.RegionTipsSprite.Length;
		this.RegionTipsSpriteClone = new UISprite[dotCount];
		for (int i = 0; i < dotCount; i++)
		{
			this.RegionTipsSpriteClone[i] = this.RegionTipsSprite[i];
		}
	}

	public void Cancel(object dialogData)
	{
		List<RegionData> regionList = DataManager.GetRegionDataList();
		string name = PlayerDataManager.GetCurrentRegionName();
		int index = -1;
		for (int i = 0; i < regionList.Count; i++)
		{
			if (regionList[i].RegionName == name)
			{
				index = i;
				break;
			}
		}
		++index;
		string nextRegionName = regionList[index].RegionName;
	}
	/// <summary>
	/// Turning sleep off while a download runs keeps the device awake. Passing false sets the
	/// timeout to 60 instead of NeverSleep.
	/// </summary>
	private void SetScreenNeverSleep (bool neverSleep)
	{
		if (neverSleep) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		} else {
			Screen.sleepTimeout = 60;
		}
	}
	/// <summary>
	/// Cancels every asset list recorded in assetsPack, skipping the call when the asset manager no
	/// longer exists. It then forgets all in-progress names, so the next visit to a region with
	/// missing files starts its download again.
	/// </summary>
	public void CancelAllDownLoad()
	{
		if (assetsPack != null)
		{
			foreach (KeyValuePair<string, List<AssetBase>> p in assetsPack)
			{
				if (p.Value != null)
				{
					if (SingletonDontDestoryUnity<AssetManager>.HasInstance)
					{
						SingletonDontDestoryUnity<AssetManager>.Instance.CancelDownLoad(p.Value);
					}
				}
			}
		}
		DownLoadChk.Clear();
	}

	/// <summary>
	/// Chooses which page dots are shown for 2, 3 or 4 regions and makes RegionTipsSprite[i] the
	/// dot for region i. For example, with 2 regions the two outer dots are hidden and regions 0
	/// and 1 use dots 1 and 2, which keeps the pair centred. With 3 regions only dot 3 is hidden.
	/// </summary>
	private void ChangeRegionTips(int count)
	{
		// Resetting the aliases and enabling every dot first means the layout from an earlier call
		// never leaks into this one.
		int dotCount = RegionTipsSpriteClone.Length;
		for (int i = 0; i < dotCount; i++)
		{
			RegionTipsSprite[i] = RegionTipsSpriteClone[i];
			RegionTipsSpriteClone[i].enabled = true;
		}

		// Any count outside 2 to 4 hides every dot and logs a warning, and the 2 and 3 cases below
		// then do not apply.
		if (count < 2 || count > 4)
		{
			for (int i = 0; i < dotCount; i++)
			{
				RegionTipsSprite[i] = RegionTipsSpriteClone[i];
				RegionTipsSpriteClone[i].enabled = false;
			}
			Debug.LogWarning("Region COut erro!");
		}

		if (count == 2)
		{
			RegionTipsSpriteClone[0].enabled = false;
			RegionTipsSpriteClone[3].enabled = false;
			RegionTipsSprite[0] = RegionTipsSpriteClone[1];
			RegionTipsSprite[1] = RegionTipsSpriteClone[2];
		}
		else if (count == 3)
		{
			RegionTipsSpriteClone[3].enabled = false;
		}
	}

	/// <summary>
	/// Toggles the current region's download. If the name is not in DownLoadChk, the download
	/// starts and the button reads CANCEL. Otherwise the download of the current assets list is
	/// cancelled and the button returns to DOWNLOAD. DownLoadFinish is passed as the completion
	/// callback.
	/// </summary>
	public void ClickDownLoad()
	{
		string name = regionData[regionIndex].RegionName;
		if (!DownLoadChk.ContainsKey(name))
		{
			showDownloadProgress = true;
			SingletonDontDestoryUnity<AssetManager>.Instance.DownLoadRegionFiles(assets,DownLoadFinish,true,name);
			DownLoadChk.Add(name,1);
			ButtonInfoLabel.text = "CANCEL";
			SetScreenNeverSleep(true);
		}
		else
		{
			SingletonDontDestoryUnity<AssetManager>.Instance.CancelDownLoad(assets);
			DownLoadChk.Remove(name);
			ButtonInfoLabel.text = "DOWNLOAD";
			showDownloadProgress = false;
			SetScreenNeverSleep(false);
		}
	}

	/// <summary>
	/// No-answer handler of the failure dialog opened by DownLoadFinish. Dropping the name lets the
	/// next ClickDownLoad start a fresh download.
	/// </summary>
	private void CancelClick(object dialogData)
	{

		string name = regionData[regionIndex].RegionName;
		DownLoadChk.Remove(name);
		ButtonInfoLabel.text = "DOWNLOAD";
		showDownloadProgress = false;
		SetScreenNeverSleep (false);
	}

	/// <summary>
	/// The menu owns two map pages (MapItem, MapBk, Map and so on, indexed by pageIndex 0 or 1).
	/// Each page has four mode slots, so per-slot arrays are read at slot + pageIndex * 4.
	/// Moving to a region swaps which page is shown and refills it.
	/// </summary>
	public void ClickLeft()
	{
		// slideDirection == 0 blocks a new slide while one is running. inShotTutorial blocks paging while the shot
		// tutorial is active.
		if (slideDirection == 0 && !inShotTutorial && regionIndex > 0)
		{
			// The shown page's current offset is the starting point, so the incoming page is
			// placed edge to edge with it.
			slideOffset = MapItem[pageIndex].relativeOffset.x;
			// The incoming page is parked one screen width to the left of the current page's
			// offset. Setting slideDirection to 1 then makes LateUpdate slide it to 0.
			MapItem[1-pageIndex].relativeOffset = new Vector2(-1 + slideOffset, 0);
			slideDirection = 1;
			pageIndex = 1 - pageIndex;
			// pageFirstSlot must follow the page swap before UpdateRegionInfo, because that method
			// writes the effect and icon slots at i + pageFirstSlot.
			pageFirstSlot = pageIndex * 4;
			regionIndex--;
			if (regionIndex < 0)
			{
				regionIndex = regionCout - 1;
			}

			string name = regionData[regionIndex].RegionName;
			// The dot and the left-side name are updated before the page is drawn. The arrows are
			// refreshed last so they reflect the new regionIndex.
			UpdateEffect(regionIndex);

			UpdateRegionInfo(name);
			InitClickChanegRegion();
		}
	}

	/// <summary>
	/// Mirrors ClickLeft: steps to the next region, parks the other page to the right, starts a
	/// slide with slideDirection -1 and redraws the new page.
	/// </summary>
	public void ClickRight()
	{
		// InitClickChanegRegion also hides this button at the last region, and this guard blocks a
		// call that arrives anyway.
		if (slideDirection == 0 && !inShotTutorial && regionIndex < regionCout - 1)
		{
			slideOffset = MapItem[pageIndex].relativeOffset.x;
			// The incoming page is parked one width to the right, and slideDirection = -1 slides it in toward
			// 0.
			MapItem[1-pageIndex].relativeOffset = new Vector2(1 + slideOffset, 0);
			slideDirection = -1;
			pageIndex = 1 - pageIndex;
			pageFirstSlot = pageIndex * 4;
			regionIndex++;
			if (regionIndex > regionCout - 1)
			{
				regionIndex = 0;
			}

			string name = regionData[regionIndex].RegionName;

			UpdateEffect(regionIndex);
			UpdateRegionInfo(name);
			InitClickChanegRegion();
		}
	}
	/// <summary>
	/// When the shot tutorial step is active, the selected mode slot is highlighted only while it
	/// is handed to the helper panel. Paging is then locked through inShotTutorial.
	/// </summary>
	void CheckGameHelper()
	{
		// Both flags are reset on each entry into the screen, so a tutorial lock from an earlier
		// visit does not carry over.
		outItem = false;
		inShotTutorial = false;

		if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
		{

			inShotTutorial = true;

			// The top menu lock level is set to 2 while the tutorial step runs. The mode click
			// handlers set the same value.
			SingletonUnity<UITopMenu>.Instance.LockLevel = 2;

			// The helper panel gets the slot of the saved mode on the page drawn at entry. For
			// page 0 and a saved mode of 2, this is slot 2.
			int selectedSlot = pageFirstSlot + PlayerDataManager.GetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName());

			NGUITools.SetActive(SpritEffect [selectedSlot], true);

			SingletonUnity<GameHelperManager>.Instance.AddPanel(HuntModeParents[selectedSlot], 14);

			NGUITools.SetActive(SpritEffect [selectedSlot], false);

			SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_CLICK_STATE, false);
		}
		else
		{
			// Outside the tutorial the feature view is shown. ExitState disables it when the
			// screen is left.
			SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(0);
		}
	}
	/// <summary>
	/// Each mode handler ignores taps during a page slide (slideDirection != 0). It also ignores taps on the
	/// mode already selected, on a mode with no level data and on a locked mode. The previous
	/// slot's effect is turned off before the saved selection changes, so only one effect stays
	/// lit.
	/// </summary>
	public void ClickSelectMissionA()
	{
		if (slideDirection == 0)
		{
			// The selection is stored per region, so each region remembers its own mode.
			int currentSelectMission = PlayerDataManager.GetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName());

			if (currentSelectMission != 0 && UIShowMissionInfo.slotLevels[0] != null && isUnlock[0] == true && outItem == false)
			{
				// The effect index is the saved mode plus pageFirstSlot. On page 1 with a saved
				// mode of 2, the effect at index 6 is turned off.
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(false);

				PlayerDataManager.SetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName(), 0);
				currentSelectMission = 0;
				if (regionReady)
				{
					uiShowMissionInfoScript.ShowMissionInfo(currentSelectMission);
				}
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(true);
			}

			// During the tutorial click step, the next help step depends on whether the player
			// still uses the default weapon. In both cases the continue button is handed to the
			// helper panel.
			if (SingletonUnity<GameHelperManager>.Instance.IsHelpIndexState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_CLICK_STATE))
			{
				if (PlayerDataManager.GetCurrentUseWeapon() != PlayerDataManager.GetDefaultWeapon())
				{
					SingletonUnity<GameHelperManager>.Instance.AddPanel(UIContinueObject, 14);
					SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_GO_HUNTING_STATE);
					SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
				}
				else
				{
					SingletonUnity<GameHelperManager>.Instance.AddPanel(UIContinueObject, 14);
					SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_RETURN_MAIN_HUNTING_MENU_STATE, false);
					SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
				}

				// This relights the effect of the selected slot even when the tap did not change
				// the selection.
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(true);
			}
		}
	}

	public void ClickSelectMissionB()
	{
		if (slideDirection == 0)
		{
			int currentSelectMission = PlayerDataManager.GetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName());

			// Slot 1 needs a level entry in slotLevels and player level 3, as set by
			// UpdateUnlockState.
			if (currentSelectMission != 1 && UIShowMissionInfo.slotLevels[1] != null && isUnlock[1] == true && outItem == false)
			{
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(false);
				PlayerDataManager.SetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName(), 1);
				currentSelectMission = 1;
				if (regionReady)
				{
					uiShowMissionInfoScript.ShowMissionInfo(currentSelectMission);
				}
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(true);
				// The mode-change tip needs player level 3 or higher. SaveChangeMissionModeTips is
				// called right after the tip is shown, so it appears only once.
				if (PlayerDataManager.GetChangeMissionModeTips() && PlayerDataManager.GetPlayerLevel() >= 3)
				{
					SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.CHANGE_MISSION_TIPS_STATE);
					SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
					PlayerDataManager.SaveChangeMissionModeTips();
				}
			}
			else
			{
				// A tap on a locked slot shows a toast whose * is replaced by the required level.
				// The "3" here matches the threshold in UpdateUnlockState for slot 1.
				if (!isUnlock[1])
				{
					SingletonUnity<MenuUIManager>.Instance.Toast(LocalizationText.GetLocalizeTextByKey("UnlockLevel").Replace("*", "3"), 3);
				}
			}
		}
	}

	public void ClickSelectMissionC()
	{
		if (slideDirection == 0)
		{
			int currentSelectMission = PlayerDataManager.GetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName());

			if (currentSelectMission != 2 && UIShowMissionInfo.slotLevels[2] != null && isUnlock[2] == true)
			{
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(false);
				PlayerDataManager.SetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName(), 2);
				currentSelectMission = 2;
				if (regionReady)
				{
					uiShowMissionInfoScript.ShowMissionInfo(currentSelectMission);
				}
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(true);

				if (PlayerDataManager.GetChangeMissionModeTips() && PlayerDataManager.GetPlayerLevel() >= 3)
				{
					SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.CHANGE_MISSION_TIPS_STATE);
					SingletonUnity<UITopMenu>.Instance.LockLevel = 2;
					PlayerDataManager.SaveChangeMissionModeTips();
				}
			}
			else
			{
				// Same toast as slot B, since slot 2 also unlocks at level 3.
				if (!isUnlock[2])
				{
					            SingletonUnity<MenuUIManager>.Instance.Toast(LocalizationText.GetLocalizeTextByKey("UnlockLevel").Replace("*", "3"), 3);
				}
			}
		}
	}

	public void ClickSelectMissionD()
	{
		if (slideDirection == 0)
		{
			int currentSelectMission = PlayerDataManager.GetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName());

			if (currentSelectMission != 3 && UIShowMissionInfo.slotLevels[3] != null && isUnlock[3] == true && outItem == false)
			{
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(false);
				PlayerDataManager.SetCurrentSelectMission(PlayerDataManager.GetCurrentRegionName(), 3);
				currentSelectMission = 3;
				if (regionReady)
				{
					uiShowMissionInfoScript.ShowMissionInfo(currentSelectMission);
				}
				SpritEffect [currentSelectMission + pageFirstSlot].SetActive(true);
			}
			else
			{
				if (!isUnlock[3])
				{
					// Slot 3 unlocks at level 4, so the toast shows 4.
					SingletonUnity<MenuUIManager>.Instance.Toast(LocalizationText.GetLocalizeTextByKey("UnlockLevel").Replace("*", "4"), 3);
				}
			}
		}
	}

	/// <summary>
	/// Completion callback for DownLoadRegionFiles. packageName is the region name passed when the
	/// download started, while name is the region on screen now, which may differ if the player
	/// paged away.
	/// </summary>
	public void DownLoadFinish(AssetManager.PackDownLoadState downLoadState, string packageName)
	{
		string name = regionData[regionIndex].RegionName;

		if (downLoadState == AssetManager.PackDownLoadState.SUCCEED)
		{
			// Only the region still on screen is redrawn, so a finished background download does
			// not replace the shown page.
			if (packageName == name)
			{
				UpdateRegionInfo(name);
			}

			DownLoadChk.Remove(packageName);
			// The device may sleep again only when no other download is still listed.
			SetScreenNeverSleep(DownLoadChk.Count > 0);
		}
		else if (downLoadState == AssetManager.PackDownLoadState.FAIL)
		{
			// A failed download of the shown region keeps its DownLoadChk entry and opens a
			// dialog. YesClick retries and CancelClick removes the entry.
			if (packageName == name)
			{
				object[] dialogParams = new object[]{0};
				SingletonUnity<MenuUIManager>.Instance.OpenDialog(YesClick, CancelClick, dialogParams);
			}
			else
			{
				// A failed background download is simply forgotten, so visiting that region later
				// starts it again.
				DownLoadChk.Remove(packageName);
				SetScreenNeverSleep(DownLoadChk.Count > 0);
			}
		}
	}

	/// <summary>
	/// The order matters here. isUnlock must be filled before UpdateRegionInfo, because
	/// InitIconShow reads it. regionData must be loaded before GetIndex and ChangeRegionTips. The
	/// page state (pageIndex, pageFirstSlot, slideDirection) is reset before the region is drawn into page 0,
	/// with page 1 parked one width to the right.
	/// </summary>
	void EnterState1(MenuUIManager.UIState newState, MenuUIManager.UIState oldState, object firstParam, object secondParam)
	{
		if (newState == MenuUIManager.UIState.ShowMissionState)
		{
			this.UpdateUnlockState();
			
			string name = PlayerDataManager.GetCurrentRegionName();
			this.regionData = DataManager.GetRegionDataList();
			this.regionCout = this.regionData.Count;
			
			this.ChangeRegionTips(this.regionCout);
			this.regionIndex = this.GetIndex(name);
			this.InitClickChanegRegion();
			this.pageFirstSlot = 0;
			this.pageIndex = 0;
			this.slideDirection = 0;
			this.UpdateRegionInfo(name);
			this.MapItem[this.pageIndex].relativeOffset = Vector2.zero;
			this.MapItem[1 - this.pageIndex].relativeOffset = new Vector2(1f, 0);
			
			// UpdateEffect also selects the page dot and sets the region name label for
			// regionIndex.
			this.UpdateEffect(this.regionIndex);
			SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
			// May open a one-time dialog offering to move to the next region.
			this.IsNewMissionUnlockTips();
			
			// CheckGameHelper runs last because it reads pageFirstSlot, which is reset above.
			this.CheckGameHelper();
		}
	}

	/// <summary>
	/// Runs on any menu state exit but acts only when leaving this screen. It cancels downloads,
	/// restores the sleep timeout and hides the feature view shown on entry.
	/// </summary>
	private void ExitState(MenuUIManager.UIState state, int param)
	{
		if (state == MenuUIManager.UIState.ShowMissionState)
		{
			CancelAllDownLoad();
			SetScreenNeverSleep (false);

			SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
		}
	}

	/// <summary>
	/// Linear search of the loaded region list. It returns -1 when no region has that name.
	/// </summary>
	private int GetIndex(string name)
	{
		for (int i = 0; i < regionData.Count; i++)
		{
			if (regionData[i].RegionName == name)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Advances the menu to the weapon screen.
	/// </summary>
	public void GoNext()
	{
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShowWeaponState);
	}

	/// <summary>
	/// Sets one mode slot's background tint, label text, lock sprite and icon name. When levelData
	/// is null, the last level of that mode in the current region is used for the icon and the slot
	/// is drawn as finished.
	/// </summary>
	private void IconSetting(UISprite iconBk, UISprite iconSprite, UILabel modeLabel, LevelData levelData, LevelData.MissionMode missionMode, bool isUnlock, UISprite lockSprite)
	{
		bool noMissionLeft = false;
		if (levelData == null)
		{
			List<LevelData> list = DataManager.GetLevelDataList(regionData[regionIndex].RegionName, missionMode);
			levelData = list[list.Count - 1];

			noMissionLeft = true;
		}

		if (lockSprite != null)
		{
			if (!isUnlock)
			{
				lockSprite.enabled = true;
			}
			else
			{
				lockSprite.enabled = false;
			}
		}

		// Finished or locked slots are tinted grey (0.4). Available ones are set back to white at
		// the end of the else branch.
		if (noMissionLeft || !isUnlock)
		{
			iconBk.color = new Color(0.4f, 0.4f, 0.4f);

			if (missionMode == LevelData.MissionMode.RandomMode)
			{
				modeLabel.text = LocalizationText.GetLocalizeTextByKey("BountyHunt");
			}
			else if (missionMode == LevelData.MissionMode.LevelMode)
			{
				// A finished but unlocked trial slot reads MissionComplete. A locked one keeps its
				// mode name.
				if (isUnlock)
				{
					modeLabel.text = LocalizationText.GetLocalizeTextByKey("MissionComplete");
				}
				else
				{
					modeLabel.text = LocalizationText.GetLocalizeTextByKey("TrialsHunt");
				}
			}
			else if (missionMode == LevelData.MissionMode.SpecialMode)
			{
				// An unlocked special slot with no missions left keeps its previous label, since
				// only the locked case writes one here.
				if (!isUnlock)
				{
					if (levelData.missionMode == LevelData.MissionMode.SpecialMode)
					{
						modeLabel.text = LocalizationText.GetLocalizeTextByKey("DangerousHunt");
					}
					else
					{
						modeLabel.text = LocalizationText.GetLocalizeTextByKey("ChallengeHunt");
					}
				}
			}
			else if (missionMode == LevelData.MissionMode.ChallengeMode)
			{
				modeLabel.text = LocalizationText.GetLocalizeTextByKey("ChallengeHunt");
			}
		}
		else
		{
			if (missionMode == LevelData.MissionMode.RandomMode)
			{
				modeLabel.text = LocalizationText.GetLocalizeTextByKey("BountyHunt");
			}
			else if (missionMode == LevelData.MissionMode.LevelMode)
			{
				modeLabel.text = LocalizationText.GetLocalizeTextByKey("TrialsHunt");
			}
			else if (missionMode == LevelData.MissionMode.SpecialMode)
			{
				if (levelData.missionMode == LevelData.MissionMode.SpecialMode)
				{
					modeLabel.text = LocalizationText.GetLocalizeTextByKey("DangerousHunt");
				}
				else
				{
					modeLabel.text = LocalizationText.GetLocalizeTextByKey("ChallengeHunt");
				}
			}
			else if (missionMode == LevelData.MissionMode.ChallengeMode)
			{
				modeLabel.text = LocalizationText.GetLocalizeTextByKey("ChallengeHunt");
			}
			iconBk.color = new Color(1.0f, 1.0f, 1.0f);
		}

		// The icon comes from the first rule that matches. The rules are checked in this order:
		// special mission mode, then Motion_Hunt or Motion_Wave game mode, then a target with
		// attack chance above 0, then a bird target, then plain hunt mode. Any other level gets
		// the last icon.
		AnimalData target = DataManager.GetAnimData(levelData.target);
		if (levelData.missionMode == LevelData.MissionMode.SpecialMode)
		{
			iconBk.spriteName = "icon_gun2";
		}
		else if (levelData.gameMode == LevelData.GameMode.Motion_Hunt_Mode || levelData.gameMode == LevelData.GameMode.Motion_Wave_Mode)
		{
			iconBk.spriteName = "icon_car";
		}
		else if (target.attackChance > 0)
		{
			iconBk.spriteName = "icon_bear";
		}
		else if (target.animalType == AnimalData.AnimalType.Bird)
		{
			iconBk.spriteName = "icon_bird";
		}
		else if (levelData.gameMode == LevelData.GameMode.Hunt_Mode)
		{
			iconBk.spriteName = "icon_lu1";
		}
		else
		{
			iconBk.spriteName = "icon_lu2";
		}
	}

	/// <summary>
	/// Hides the left arrow at the first region and the right arrow at the last. With 3 regions,
	/// index 0 hides only the left arrow and index 2 hides only the right one.
	/// </summary>
	public void InitClickChanegRegion()
	{
		if (regionIndex <= 0)
		{
			NGUITools.SetActive(UILeftGameObject, false);
		}
		else
		{
			NGUITools.SetActive(UILeftGameObject, true);
		}

		if (regionIndex >= regionCout - 1)
		{
			NGUITools.SetActive(UIRightGameObject, false);
		}
		else
		{
			NGUITools.SetActive(UIRightGameObject, true);
		}
	}

	/// <summary>
	/// Draws the four slots of the shown page from UIShowMissionInfo.slotLevels: slot 0 as level
	/// mode, slots 1 and 2 as random mode and slot 3 as special mode. The offset by pageFirstSlot
	/// makes page 1 use indexes 4 to 7.
	/// </summary>
	void InitIconShow()
	{		
		IconSetting(SpriteIcon [0 + pageFirstSlot], HuntModebkSprite [0 + pageFirstSlot], HuntModeInfo [0 + pageFirstSlot], UIShowMissionInfo.slotLevels [0], LevelData.MissionMode.LevelMode, isUnlock [0], SpriteLockIcon [0 + pageFirstSlot]);
		IconSetting(SpriteIcon [1 + pageFirstSlot], HuntModebkSprite [1 + pageFirstSlot], HuntModeInfo [1 + pageFirstSlot], UIShowMissionInfo.slotLevels [1], LevelData.MissionMode.RandomMode, isUnlock [1], SpriteLockIcon [1 + pageFirstSlot]);
		IconSetting(SpriteIcon [2 + pageFirstSlot], HuntModebkSprite [2 + pageFirstSlot], HuntModeInfo [2 + pageFirstSlot], UIShowMissionInfo.slotLevels [2], LevelData.MissionMode.RandomMode, isUnlock [2], SpriteLockIcon [2 + pageFirstSlot]);
		IconSetting(SpriteIcon [3 + pageFirstSlot], HuntModebkSprite [3 + pageFirstSlot], HuntModeInfo [3 + pageFirstSlot], UIShowMissionInfo.slotLevels [3], LevelData.MissionMode.SpecialMode, isUnlock [3], SpriteLockIcon [3 + pageFirstSlot]);
	}

	/// <summary>
	/// Outside the shot tutorial this returns true. Inside it, the result is true only when the
	/// helper's mType is at least type.
	/// </summary>
	private bool isGameHelpeGreateOk(int type)
	{
		bool isOk = false;
		if (!inShotTutorial)
		{
			isOk = true;
		}
		else
		{
			if (SingletonUnity<GameHelperManager>.Instance.mType >= type)
			{
				isOk = true;
			}
			else
			{
				isOk = false;
			}
		}

		return isOk;
	}

	/// <summary>
	/// Same as isGameHelpeGreateOk, but mType must equal type exactly.
	/// </summary>
	private bool isGameHelpeOk(int type)
	{
		bool isOk = false;
		if (!inShotTutorial)
		{
			isOk = true;
		}
		else
		{
			if (SingletonUnity<GameHelperManager>.Instance.mType == type)
			{
				isOk = true;
			}
			else
			{
				isOk = false;
			}
		}
		return isOk;
	}

	/// <summary>
	/// Offers a one-time dialog when the current region is not the last region and has no
	/// level-mode mission left. Yes steps right to the next region. The region is marked as tipped
	/// right away so the dialog does not reappear.
	/// </summary>
	public void IsNewMissionUnlockTips()
	{
		List<RegionData> regionList = DataManager.GetRegionDataList();
		string name = PlayerDataManager.GetCurrentRegionName();
		string lastRegionName = regionList[regionList.Count - 1].RegionName;
		if (name != lastRegionName)
		{
			LevelData level = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.GetCurrentMissionByMode(name, LevelData.MissionMode.LevelMode);
			if (PlayerDataManager.GetCurrentRegionTips(name) == false && level == null)
			{
				object[] dialogParams = new object[]{1};
				SingletonUnity<MenuUIManager>.Instance.OpenDialog(Yes, Cancel, dialogParams);

				PlayerDataManager.SetCurrentRegionTipsOk(name);
			}
		}
	}

	/// <summary>
	/// Drives the page slide that ClickLeft and ClickRight start. slideDirection is -1 to slide left, 1 to
	/// slide right and 0 when idle, so switching on slideDirection + 1 gives cases 0 and 2. slideOffset moves
	/// 2 units per second, so a full screen width of 1 takes half a second. For example, at 60 fps
	/// each frame moves about 0.033.
	/// </summary>
	private void LateUpdate()
	{
		switch (slideDirection + 1)
		{
		case 0:
			{
				// Case 0 comes from slideDirection -1, set by ClickRight. slideOffset falls from
				// the shown page's old offset toward -1.
				slideOffset -= RealTime.deltaTime * 2.0f;
				// Clamping to -1 and setting slideDirection back to 0 ends the slide, which unblocks the
				// click handlers that check slideDirection == 0.
				if (slideOffset < -1)
				{
					slideDirection = 0;
					slideOffset = -1;
				}
				// The incoming page (1 - pageIndex, from before the swap) is at slideOffset
				// and the outgoing page sits one width to its right, so the two pages stay edge to
				// edge.
				MapItem[1 - pageIndex].relativeOffset = new Vector2(slideOffset, 0);
				MapItem[pageIndex].relativeOffset = new Vector2(1 + slideOffset, 0);
				break;
			}
		case 2:
			{
				// Case 2 comes from slideDirection 1, set by ClickLeft. After the swap,
				// MapItem[pageIndex] is the incoming page: starting from an offset of 0, it moves
				// from -1 to 0 while the other page moves from 0 to 1.
				slideOffset +=  RealTime.deltaTime  * 2.0f;
				if (slideOffset > 1)
				{
					slideDirection = 0;
					slideOffset = 1;
				}
				MapItem[1 - pageIndex].relativeOffset = new Vector2(slideOffset, 0);
				MapItem[pageIndex].relativeOffset = new Vector2(slideOffset - 1, 0);
				break;
			}
		default:
			break;
		}
	}
	/// <summary>
	/// Removes the event handlers only when the manager still exists, then unloads every cached map
	/// texture.
	/// </summary>
	private void OnDestroy()
	{
		if (SingletonUnity<MenuUIManager>.HasInstance)
		{
			SingletonUnity<MenuUIManager>.Instance.ExitState -= this.ExitState;
			SingletonUnity<MenuUIManager>.Instance.EnterFourParmState -= this.EnterState1;
		}

		if (MapTexture != null)
		{
			foreach (KeyValuePair<string, Texture> p in MapTexture)
			{
				Resources.UnloadAsset(p.Value);
			}
			MapTexture.Clear();
		}
		assetList.Clear();
	}

	/// <summary>
	/// Disabling the object also stops all downloads and lets the device sleep again.
	/// </summary>
	void OnDisable()
	{
		CancelAllDownLoad();
		SetScreenNeverSleep(false);
	}

	/// <summary>
	/// Writes "downloaded / total" in megabytes and sets the fill to their ratio. For example,
	/// 5242880 of 10485760 bytes gives "5.0MB / 10.0MB" and a fill of 0.5. Nothing happens while
	/// assets is null.
	/// </summary>
	public void ShowLabel(UILabel label, UISprite progressSprite)
	{
		if (assets != null)
		{
			builder.Length = 0;
			
			float total = SingletonDontDestoryUnity<AssetManager>.Instance.GetToTalSize(assets) / (1024f * 1024f);
			float down = SingletonDontDestoryUnity<AssetManager>.Instance.GetToTalProgress(assets) / (1024f * 1024f);
			builder.AppendFormat("{0:F1}MB / {1:F1}MB", down, total);

			label.text = builder.ToString();
			progressSprite.fillAmount = down / total;
		}
	}

	/// <summary>
	/// Progress is polled every frame rather than pushed by the asset manager.
	/// </summary>
	private void Update()
	{
		if (showDownloadProgress)
		{
			ShowLabel(DownLoadInfo, DownLoadProgress);
		}
	}

	/// <summary>
	/// Loads the region's map texture into the given page's background and sizes it. It then places
	/// that page's four mode-slot anchors from the offset table row for the region.
	/// </summary>
	private void UpdateCurrentMap(string regionName, int currentIndex)
	{
		Texture mapTexture = null;

		UpdateMapTexture(regionName);

		if (MapTexture.TryGetValue(regionName, out mapTexture))
		{
			UIStretch stretch = MapBk[currentIndex].GetComponent<UIStretch>();
			
			if (MapBk[currentIndex].GetComponent<UITexture>() != null)
			{
				MapBk[currentIndex].GetComponent<UITexture>().mainTexture = mapTexture;
			}
			
			if (stretch != null)
			{
				// For a 16:9 screen the width is 480 × 1.777 = 853.3, which is scaled by 0.555 and
				// floored to 473. A 1024×512 texture then gets a relative size of about (2.16,
				// 1.28), against the fixed height of 400.
				float stretchWidth = ((float) Screen.width / Screen.height) * 480;
				stretchWidth = Mathf.FloorToInt(stretchWidth * 0.555f);
				float height = 400;
				stretch.relativeSize = new Vector2(mapTexture.width / stretchWidth, mapTexture.height / height);
				stretch.enabled = true;
			}
		}

		// Half of HuntModeParents belongs to each page, so with 8 entries page 1 starts at index 4
		// and gets four anchors.
		int firstSlot = currentIndex * 4;
		int index = GetIndex(regionName);
		// An unknown region name falls back to the first row of the table.
		if (index < 0)
		{
			index = 0;
		}
		for (int i = 0; i < HuntModeParents.Length / 2; i++)
		{
			UIAnchor anchor = HuntModeParents[firstSlot + i].GetComponent<UIAnchor>();
			if (anchor != null)
			{
				anchor.relativeOffset = offset[index][i];
				anchor.enabled = true;
			}
		}
	}

	/// <summary>
	/// Marks the page dot for the region and leaves only SpritEffect2[index] active. SpritEffect2
	/// is indexed by region, not by slot.
	/// </summary>
	private void UpdateEffect(int index)
	{
		UpdateRegionTips(index);

		for (int i = 0; i < SpritEffect2.Length; i++)
		{
			SpritEffect2[i].SetActive(false);
		}
		SpritEffect2[index].SetActive(true);
	}

	private void UpdateGameProgress(string mission, int mapIndex)
	{
		// Page 0 uses progress sprite 0 and page 1 uses sprite 2.
		SpriteGameProgress[mapIndex * 2].fillAmount = LevelManager.GetCurrentMissionProgress(mission, LevelData.MissionMode.LevelMode);
	}

	/// <summary>
	/// Fills the cache for a region once. The first name from GetRegionList is used as the asset
	/// name. It is replaced by defaultMap on a low performance level or when that asset is missing.
	/// A texture is cached only when found, so a failed lookup is tried again on the next call.
	/// </summary>
	private void UpdateMapTexture(string regionName)
	{
		if (MapTexture == null)
		{
			MapTexture = new Dictionary<string, Texture>();
		}
		
		if (MapTexture.ContainsKey(regionName) == false)
		{
			string name = DataManager.GetRegionList(regionName)[0];
			if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < NeedLevel)
			{
				name = defaultMap;
			}

			AssetBase asset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(name);
			if (asset == null)
			{
				name = defaultMap;
				asset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(name);
			}

			if (asset != null)
			{
				if (asset.IsLoaded == false)
				{
					asset.Load();
				}
				
				Texture texture = asset.LoadAsset(name) as Texture;
				if (texture != null)
				{
					MapTexture.Add(regionName, texture);
				}
				asset.UnLoad(false);
				asset = null;
			}
		}
	}

	/// <summary>
	/// regionReady is set only when the region is unlocked and its files pass RegionFileCheck. The
	/// mode click handlers refresh the mission info only in that case. The assets field is
	/// overwritten by RegionFileCheck and becomes the list that the download and progress methods
	/// act on.
	/// </summary>
	public void UpdateRegionInfo(string name)
	{
		// The local regionData hides the region list field, which is why the list is reached as
		// this.regionData further down.
		RegionData regionData = DataManager.GetRegionData(name);

		// Cleared first so that every path except the ready one leaves mode taps unable to refresh
		// the mission info.
		regionReady = false;
		// Only a locked region whose files are there hides the download button and progress.
		NGUITools.SetActive(DownLoad, true);
		NGUITools.SetActive(ButtonDowload, true);

		// All slot effects on both pages start off. Only the unlocked, ready path relights one.
		for (int i = 0; i < SpritEffect.Length; i++)
		{
			SpritEffect[i].SetActive(false);
		}

		// Four cases follow: unlocked with files, unlocked without files, locked with files and
		// locked without files.
		if (PlayerDataManager.GetCurrentRegionState(name))
		{
			if (SingletonDontDestoryUnity<AssetManager>.Instance.RegionFileCheck(name, out assets))
			{
				regionReady = true;

				NGUITools.SetActive(UnlockInfo, false);
				NGUITools.SetActive(UnLockInfoIcon[pageIndex], false);
				NGUITools.SetActive(UnLockDownloadInfoIcon[pageIndex], false);
				NGUITools.SetActive(Map[pageIndex], true);
				NGUITools.SetActive(UIShowMissionInfoGameObject, true);

				// PlayerDataManager.LastRegionName remembers the last region written, so SetCurrentRegion runs only when
				// the region actually changes.
				if (name != PlayerDataManager.LastRegionName)
				{
					PlayerDataManager.SetCurrentRegion(name);
					PlayerDataManager.LastRegionName = name;
				}

				// InitMission and ShowMissionInfo run before InitIconShow, which reads
				// UIShowMissionInfo.slotLevels.
				uiShowMissionInfoScript.InitMission(name);

				uiShowMissionInfoScript.ShowMissionInfo(PlayerDataManager.GetCurrentSelectMission(name));

				// Half of SpritEffect belongs to each page, so i runs over the four slots and only
				// the saved mode's effect on the shown page is lit.
				for (int i = 0; i < SpritEffect.Length / 2; i++)
				{
					if (i != PlayerDataManager.GetCurrentSelectMission(name))
					{
						SpritEffect[i + pageFirstSlot].SetActive(false);
					}
					else
					{
						SpritEffect[i + pageFirstSlot].SetActive(true);
					}
				}

				InitIconShow();

				UpdateGameProgress(name, pageIndex);
			}
			else
			{
				NGUITools.SetActive(Map[pageIndex], false);
				NGUITools.SetActive(UIShowMissionInfoGameObject, false);
				NGUITools.SetActive(UnlockInfo, true);
				NGUITools.SetActive(UnLockInfoIcon[pageIndex], false);
				NGUITools.SetActive(UnLockDownloadInfoIcon[pageIndex], true);
				RegionName.text = regionData.RegionName;
				RegionLableInfo.text = regionData.Tips;

				if (name != PlayerDataManager.LastRegionName)
				{
					PlayerDataManager.SetCurrentRegion(name);
					PlayerDataManager.LastRegionName = name;
					uiShowMissionInfoScript.InitMission(name);
				}

				// An unlocked region with missing files starts downloading on arrival. If a
				// download for it is already listed, only the CANCEL state and the progress
				// display are restored.
				if (!DownLoadChk.ContainsKey(regionData.RegionName))
				{
					SingletonDontDestoryUnity<AssetManager>.Instance.DownLoadRegionFiles(assets,DownLoadFinish,true,regionData.RegionName);
					DownLoadChk.Add(regionData.RegionName,1);
					ButtonInfoLabel.text = "CANCEL";
					showDownloadProgress = true;
					SetScreenNeverSleep(true);
				}
				else
				{
					ButtonInfoLabel.text = "CANCEL";
					showDownloadProgress = true;
				}
				// Draws the progress once now instead of waiting for the next Update.
				ShowLabel(DownLoadInfo, DownLoadProgress);
				// Recording the list lets CancelAllDownLoad stop this region's download later. The
				// first list stored for a name is kept.
				if (assetsPack == null)
				{
					assetsPack = new Dictionary<string, List<AssetBase>>();
				}
				if (!assetsPack.ContainsKey(name))
				{
					assetsPack.Add(name, assets);
				}
			}
		}
		else
		{
			// A locked region with its files in place hides the download controls and names the
			// previous region, which must be finished first.
			if (SingletonDontDestoryUnity<AssetManager>.Instance.RegionFileCheck(name, out assets))
			{
				NGUITools.SetActive(UnLockDownloadInfoIcon[pageIndex], false);
				NGUITools.SetActive(Map[pageIndex], false);
				NGUITools.SetActive(UIShowMissionInfoGameObject, false);
				NGUITools.SetActive(UnlockInfo, true);
				NGUITools.SetActive(DownLoad, false);
				NGUITools.SetActive(ButtonDowload, false);
				NGUITools.SetActive(UnLockInfoIcon[pageIndex], true);
				RegionName.text = regionData.RegionName;
				RegionLableInfo.text = regionData.Tips;
				string last = this.regionData[regionIndex - 1].RegionName;
				UnLockInfoLable[pageIndex].text = "You must finish all Trials of Hunter  for " + last + " Hunter First.";
			}
			else
			{
				NGUITools.SetActive(UnLockDownloadInfoIcon[pageIndex], false);
				NGUITools.SetActive(Map[pageIndex], false);
				NGUITools.SetActive(UIShowMissionInfoGameObject, false);
				NGUITools.SetActive(UnLockInfoIcon[pageIndex], true);
				NGUITools.SetActive(UnlockInfo, true);
				// A locked region with missing files offers the download but does not start it.
				// The button reads DOWNLOAD until ClickDownLoad is used.
				if (!DownLoadChk.ContainsKey(regionData.RegionName))
				{
					showDownloadProgress = true;
					ButtonInfoLabel.text = "DOWNLOAD";
				}
				else
				{
					ButtonInfoLabel.text = "CANCEL";
					showDownloadProgress = true;
				}
				ShowLabel(DownLoadInfo, DownLoadProgress);
				RegionName.text = regionData.RegionName;
				RegionLableInfo.text = regionData.Tips;
				string last = this.regionData[regionIndex - 1].RegionName;
				UnLockInfoLable[pageIndex].text = "You must finish all Trials of Hunter  for " + last + " Hunter First.";

				if (assetsPack == null)
				{
					assetsPack = new Dictionary<string, List<AssetBase>>();
				}
				if (!assetsPack.ContainsKey(name))
				{
					assetsPack.Add(name, assets);
				}
			}
		}
	}

	/// <summary>
	/// Changes the dot sprites and the left-side name only when the index differs from the last one
	/// drawn. The old dot goes back to page0 and the new one becomes page1.
	/// </summary>
	private void UpdateRegionTips(int index)
	{
		if (index != lastRegionTipsIndex)
		{    
			if (lastRegionTipsIndex != -1)
			{
				RegionTipsSprite[lastRegionTipsIndex].spriteName = "page0";
			}
			RegionTipsSprite[index].spriteName = "page1";
			lastRegionTipsIndex = index;

			LeftRegionName.text = regionData[index].RegionName + " Hunter";
		}
	}

	/// <summary>
	/// Slot 0 is always open, slots 1 and 2 open at player level 3 and slot 3 opens at level 4.
	/// </summary>
	private void UpdateUnlockState()
	{
		isUnlock[0] = true;
		isUnlock[1] = PlayerDataManager.GetPlayerLevel() >= 3;
		isUnlock[2] = PlayerDataManager.GetPlayerLevel() >= 3;
		isUnlock[3] = PlayerDataManager.GetPlayerLevel() >= 4;
	}

	/// <summary>
	/// Yes answer of the unlock-tip dialog. It moves one region to the right with the normal slide.
	/// </summary>
	public void Yes(object dialogData)
	{
		ClickRight();
	}

	/// <summary>
	/// Yes answer of the failure dialog. The region's DownLoadChk entry was kept when the download
	/// failed, so the retry only restarts the download and does not add the name again.
	/// </summary>
	private void YesClick(object dialogData)
	{
		string name = regionData[regionIndex].RegionName;
		showDownloadProgress = true;
		SingletonDontDestoryUnity<AssetManager>.Instance.DownLoadRegionFiles(assets,DownLoadFinish,true,name);
		ButtonInfoLabel.text = "CANCEL";
		SetScreenNeverSleep(true);
	}
}
