/*
 * Holds the settings of one level: modes, scene and region names, four requirement strings with
 * values, timing, target animal and spawn node names. Several boolean properties derive
 * requirements by case-sensitive substring tests on those strings. The organ name getters return
 * an empty string when PerformanceManager reports the Low level. GetSpecificNode turns up to two
 * node names into Node objects through NodeManager for a given region.
 */
using System.Reflection;

using UnityEngine;

[Obfuscation(Exclude = true)]
public class LevelData
{
    public enum GameMode
    {		
        Wave_Mode=0,
        Hunt_Mode,
        Motion_Wave_Mode,
        Motion_Hunt_Mode
    }

    public enum MissionMode
    {
        RandomMode=0,
        LevelMode,
        SpecialMode,
        ChallengeMode
    }

    public MissionMode missionMode = MissionMode.LevelMode;
    
    public string LevelName;
    public string ScenceName;

    public string RegionName = "Desert";

    public GameMode gameMode = GameMode.Hunt_Mode;

    public string layoutName = "Layout";
    public int CurrentAnimalLevel = 1;
    public int regionIndex;
    public float startPostion = 0.5f;

    public float randMaxLevel = float.MaxValue;
    public float randMinLevel = -1.0f;

    public string requireTypeOne = string.Empty;
    public string requireTypeTwo = string.Empty;
    public string requireTypeThird = string.Empty;
    public string requireTypeFour = string.Empty;

    public float requireTypeOneValue = 0.0f;
    public float requireTypeTwoValue = 0.0f;
    public float requireTypeThirdValue = 0.0f;
    public float requireTypeFourValue = 0.0f;

    public float levelTime = 90f;
    public bool isMustSpecilaRequire = false;
    
    public int attackPlayerValue = -1;
    public int playerValue = 51;

    public int bounsValue;

    public string RandomAnimalDataName = string.Empty;
    public string audioName = "bgm_forest_day";
    /// <summary>
    /// True only for a non-empty requireTypeFour containing "Infrared"; the match is a
    /// case-sensitive substring test, as are the Damper and Spring checks below.
    /// </summary>
    public bool isInfraredRequire { get {
            return !string.IsNullOrEmpty(requireTypeFour)&&requireTypeFour.Contains("Infrared"); 
        } }

    public bool isMagazineRequire
    {
        // Reads requireTypeThird, not requireTypeFour, and skips the empty check; the string.Empty
        // default still gives false.
        get { return requireTypeThird.Contains("Mag"); }
    }

    public bool isTruckDamperRequire { get {
             return !string.IsNullOrEmpty(requireTypeFour) && requireTypeFour.Contains("Damper"); 
        } }

    public bool isTruckSpringRequire
    {
        get
        {
            return !string.IsNullOrEmpty(requireTypeFour) && requireTypeFour.Contains("Spring"); 
        }
    }    

    public float attackHangTime = 1.5f;
    public int energyCost = 1;

    public AnimalData.AnimalType animType = AnimalData.AnimalType.Deer;
    public int goal = 1;

    public string organName = string.Empty;

    public string OrgameName
    {
        get
        {
            // At the Low performance level the organ is reported as absent; otherwise the raw
            // organName key is returned without localization.
            if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Low)
            {
                return string.Empty;
            }

            return organName;
        }    
    }

    public string DisplayOrganName
    {
        get
        {
            // Same Low-level cut as OrgameName, but here the key is passed through localization
            // before it is returned.
            if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Low)
            {
                return string.Empty;
            }

            return LocalizationText.GetLocalizeTextByKey(organName);
        }
    }

    public int minSpwanCount = 3;
    public string specificNodeOne = string.Empty;
    public string specificNodeTwo = string.Empty;    

    public string GetRegionName()
    {
        return LocalizationText.GetLocalizeTextByKey(RegionName);
    }

    public int placeNodeLevel = -1;

    public int PlaceNodeLevel
    {
        get
        {
            return placeNodeLevel;
        }
    }

    public int regionCount = 3;
    public bool isReserve = false;
    public string target = string.Empty;

    public Node[] GetSpecificNode()
    {
        // Uses region 0, not the regionIndex field.
        return GetSpecificNode(0);
    }
    public Node[] GetSpecificNode(int regionIndex)
    {
        // count tracks how many of the two names resolved, so the array has no null slots; with
        // neither resolved the method returns null rather than an empty array.
        int count = 0;
        Node[] specificNodes = null;
        Node topFirstNode = null;
        Node topSecondNode = null;

        if (!string.IsNullOrEmpty(specificNodeOne))
        {
            topFirstNode = Singleton<NodeManager>.Instance.GetLevelNode(regionIndex, specificNodeOne);
            if (topFirstNode != null)
            {
                count++;
            }
        }

        if (!string.IsNullOrEmpty(specificNodeTwo))
        {
            topSecondNode = Singleton<NodeManager>.Instance.GetLevelNode(regionIndex, specificNodeTwo);
            if (topSecondNode != null)
            {
                count++;
            }
        }

        if (count > 0)
        {
            specificNodes = new Node[count];
            if (topFirstNode != null)
            {
                specificNodes[0] = topFirstNode;
            }

            if (topSecondNode != null)
            {
                // Writing at count - 1 keeps the result packed: if only the second node resolved,
                // count is 1 and it lands at index 0; with both, the order is first then second.
                specificNodes[count - 1] = topSecondNode;
            }
        } 

        return specificNodes;
    }
}
