/*
 * Drives a mission-selection panel. InitMission fills four static slots for a region and picks
 * which slot is selected. ShowMissionInfo writes a level's data into the labels and makes it the
 * menu's selected level. ClickPlayButton checks the region's assets, the player's energy and the
 * mission requirements before starting that level. The slots and region are static and shared by
 * every instance, and InitMission relies on the level manager that Awake caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIShowMissionInfo : MonoBehaviour
{
    /// <summary>
    /// Slot 0 holds the current level-mode mission, slots 1 and 2 random missions (indices 0 and
    /// 1), and slot 3 a special mission; any of them may be null.
    /// </summary>
    public static LevelData[] slotLevels = new LevelData[4];
    /// <summary>
    /// Set by InitMission and read by ShowMissionInfo to build the level-progress key.
    /// </summary>
    static string currentRegion = "Desert";
    public UILabel missionObjectLabel;
    public UILabel missionBounsLable;
    public UILabel misssionAreaNameLabel;
    public UILabel missionLevelProgress;
    public UILabel missionEnergyConstLabel;
    public UIMissionTips UIShowMissionTipsScripts;
    public UIWidget uiWidget;
    public UISprite GoHuntingSprite;
    public MissionRequireManager missionRequireManager;
    /// <summary>
    /// Holds the value UpdateShowMissionSpecial returned for the last level shown; stays -1 until a
    /// level has been shown.
    /// </summary>
    public int needMask = -1;
    int selectedMission;
    int lastIndex = -1;
    LevelManager levelManager;
    string cachedText;
    string cachedName;
    string extraText = string.Empty;
    WeaponTableData weaponData;
    bool isPending;
    bool isShown;
    
    void Awake()
    {
        levelManager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
    }

    public void ClickPlayButton()
    {
        List<AssetBase> assetBases;
        string regionName = PlayerDataManager.GetCurrentRegionName();
        // If the region's files fail the check, the menu switches to ShowMissionState and the
        // energy and requirement checks are skipped.
        if (!SingletonDontDestoryUnity<AssetManager>.Instance.RegionFileCheck(regionName, out assetBases))
        {
            SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShowMissionState);
            
        }
        else
        {
            LevelData levelData = missionRequireManager.CurrentLevelData;
            // Only a check (checkOnly): SetLevel spends the energy, here or after the tips' accept.
            if (PlayerDataManager.UsePlayerEnergy(levelData.energyCost, true))
            {
                if (!missionRequireManager.RequireMissed)
                {                 
                    SingletonDontDestoryUnity<GameManger>.Instance.SetLevel(levelData);
                    // The coroutine waits one frame, then disables the play button and greys it
                    // out so it cannot start the level again.
                    StartCoroutine(NextFrame());
                }
                else
                {
                    // When a requirement is missed, the tips panel gets the level and widget
                    // instead of the level starting here.
                    SingletonUnity<UITopMenu>.Instance.OpenTips(levelData, uiWidget);
                }            
            }
            else
            {
                // With too little energy, opens the buy-energy flow and logs the empty-energy
                // event with the player's level.
                SingletonUnity<UITopMenu>.Instance.ClickBuyEnergy();
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_USEENERGY, GameManger.PARAM_ENERGYEMPTY, PlayerDataManager.GetPlayerLevel().ToString());
            }
            // Runs on every path once the asset check has passed.
            SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        }        
    }

    public void ClickSelectMissionA()
    {
        ShowMissionInfo(0);
    }

    public void ClickSelectMissionB()
    {
        ShowMissionInfo(1);
    }

    public void ClickSelectMissionC()
    {
        ShowMissionInfo(2);
    }

    public void DirectChangWeapon(LevelData levelData)
    {
        // When the weapon state is already active, it is set again; otherwise the labels are
        // refreshed for the given level.
        if (SingletonUnity<MenuUIManager>.Instance.CurrentState == MenuUIManager.UIState.ShowWeaponState)
        {
            SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShowWeaponState);
        }
        else
        {
            ShowMissionInfo(levelData);
        }
    }

    public void InitMission(string regionName)
    {
        currentRegion = regionName;
        slotLevels[0] = levelManager.GetCurrentMissionByMode(regionName, LevelData.MissionMode.LevelMode);
        slotLevels[1] = levelManager.GetRandomLevelData(regionName, LevelData.MissionMode.RandomMode, 0);
        selectedMission = PlayerDataManager.GetCurrentSelectMission(regionName);
        // A negative stored value means no selection yet: take slot 0, else slot 1, else 2.
        // Example: slot 0 null and slot 1 set gives 1.
        if (selectedMission < 0)
        {
            selectedMission = 0;
            if (slotLevels[0] == null)
            {
                selectedMission = 1;
            }
            if (slotLevels[0] == null && slotLevels[1] == null)
            {
                selectedMission = 2;
            }
        }
        else if (PlayerDataManager.GetCurrentSelectMission(regionName) != 0)
        {
            if (PlayerDataManager.GetCurrentSelectMission(regionName) == 1 && slotLevels[1] == null)
            {
                if (slotLevels[0] == null)
                {
                    selectedMission = 2;
                }
                else
                {
                    selectedMission = 0;
                }
            }
        }
        else if (slotLevels[0] == null)
        {
            selectedMission = 1;
            if (slotLevels[1] == null)
            {
                selectedMission = 2;
            }
        }
        // Slots 2 and 3 are filled after the selection is resolved, so choosing 2 does not depend
        // on their contents.
        slotLevels[2] = levelManager.GetRandomLevelData(regionName, LevelData.MissionMode.RandomMode, 1);
        slotLevels[3] = levelManager.GetRandomLevelData(regionName, LevelData.MissionMode.SpecialMode);
        // Saves the resolved index, so any fallback replaces the stored selection.
        PlayerDataManager.SetCurrentSelectMission(regionName, selectedMission);
    }

    IEnumerator Load()
    {
        // Reads the bundle file from streaming assets, then loads the "Second" scene on success or
        // logs the error.
        string path = Application.streamingAssetsPath + "/Second.unity3d";
        WWW www = new WWW(path);
        yield return www;      
        if (www.error == null)
        {
            AssetBundle bundle = www.assetBundle;
            Application.LoadLevel("Second");
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    IEnumerator NextFrame()
    {
        yield return null;       
        GoHuntingSprite.GetComponent<UIButton>().enabled = false;
        GoHuntingSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    void NowLoad()
    {
        // Loads the asset and scene only when the asset manager reports the asset can be loaded.
        if (SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset("Second"))
        {
            SingletonDontDestoryUnity<AssetManager>.Instance.LoadAsset("Second");
            Application.LoadLevel("Second");
        }
    }

    void ResourcesLoad()
    {
    }

    public void ShowMissionInfo(LevelData levelData)
    {
        SingletonUnity<MenuUIManager>.Instance.SelectedLevel = levelData;
        AnimalData animalData = DataManager.GetAnimData(levelData.target);
        missionObjectLabel.text = StringUtil.GetObjectInfoStr(levelData, animalData);
        missionBounsLable.text = levelData.bounsValue.ToString();
        if (misssionAreaNameLabel != null)
        {
            misssionAreaNameLabel.text = levelData.GetRegionName();
        }
        missionEnergyConstLabel.text = levelData.energyCost.ToString();
        if (levelData.missionMode == LevelData.MissionMode.LevelMode)
        {
            // Shows the stored progress plus one over the mode's level count. The key joins the
            // region with the enum name, for example "DesertLevelMode"; progress 2 of 5 shows
            // "3/5".
            missionLevelProgress.text = (PlayerDataManager.GetRegionLevelProgress(currentRegion + levelData.missionMode) + 1).ToString() + "/" + levelManager.GetCurrentLevelModeCount(currentRegion, levelData.missionMode).ToString();
        }
        else
        {
            missionLevelProgress.text = string.Empty;
        }
        // DirectChangWeapon is passed as the callback the requirement manager can invoke later.
        needMask = missionRequireManager.UpdateShowMissionSpecial(levelData, DirectChangWeapon);
    }

    public void ShowMissionInfo(int index)
    {
        // The button handlers use indices 0 to 2; slot 3 is reachable only through a direct call.
        LevelData levelData = slotLevels[index];
        ShowMissionInfo(levelData);
    }
}
