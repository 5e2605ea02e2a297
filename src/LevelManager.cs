using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the level in CurrentLevelData: spawns its animals, counts the kills against the goal, ends the
/// level on success, time-out or a lost attack and works out the rewards. It also answers the
/// menus' mission queries. Made once by GameManger and kept across scenes.
/// </summary>
public class LevelManager
{
    public enum LevelState
    {
        NONE,
        SUCCESS,
        Lost,
        // GameEndControl's name for a won level.
        Normal = SUCCESS
    }

    /// <summary>
    /// A killing shot: the animal's data, whether it counts toward the goal and the shot itself.
    /// </summary>
    public class AllShotInfo
    {
        public AnimalData animalData;
        public bool isGoalKill;
        public Animal.ShotInfo shotInfo;
    }

    private LevelData levelData;
    private LevelState levelState = LevelState.NONE;
    private List<AllShotInfo> kills = new List<AllShotInfo>();
    private int killCount;
    private float timeLeft;
    private float endDelay = -1f;
    private float weaponQuality;
    private bool rewardGiven;
    private int levelReward;
    private int heartReward;
    private int brainReward;
    private int lungReward;
    private int qualityReward;

    public LevelManager()
    {
        Messager.AnimalKilled += new Action<Animal>(this.OnAnimalKilled);
    }

    public LevelData CurrentLevelData
    {
        get { return this.levelData; }
        set { this.levelData = value; }
    }

    public LevelState CurrentLeveState
    {
        get { return this.levelState; }
    }

    /// <summary>
    /// Kills that count toward the goal.
    /// </summary>
    public int KillCount
    {
        get { return this.killCount; }
    }

    /// <summary>
    /// Seconds left before the time limit ends the level.
    /// </summary>
    public float TimeLeft
    {
        get { return this.timeLeft; }
    }

    /// <summary>
    /// 1 once the chase music of a hunt level has started (set by Animal.Notify).
    /// </summary>
    public float ChaseMusicState { get; set; }

    public void StartLevel()
    {
        // A revive (summoner) restarts the same level and keeps the kills made so far.
        if (!PlayerDataManager.GetUseAgain())
        {
            this.kills.Clear();
            this.killCount = 0;
        }
        PlayerDataManager.SetUseAgain(false);
        this.levelState = LevelState.NONE;
        this.endDelay = -1f;
        this.ChaseMusicState = 0f;
        this.rewardGiven = false;
        this.timeLeft = this.levelData.levelTime;
        WeaponTableData weapon = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
        this.weaponQuality = weapon != null ? weapon.CurrentData.Quality : 0f;
        AnimalData target = DataManager.GetAnimData(this.levelData.target);
        Node[] specific = this.levelData.GetSpecificNode(this.levelData.regionIndex);
        int count = Mathf.Max(this.levelData.minSpwanCount, this.levelData.goal - this.killCount);
        for (int i = 0; i < count; i++)
        {
            this.SpawnAnimal(target, (specific != null && i < specific.Length) ? specific[i] : null);
        }
        // Extra animals of the level's RandomAnimData rows: count of each, each by its rate (%).
        List<RandomAnimData> extras = string.IsNullOrEmpty(this.levelData.RandomAnimalDataName) ? null : DataManager.GetRandomAnimDataList(this.levelData.RandomAnimalDataName);
        for (int i = 0; extras != null && i < extras.Count; i++)
        {
            for (int j = 0; j < extras[i].count; j++)
            {
                if (UnityEngine.Random.Range(0, 100) < extras[i].rate)
                {
                    this.SpawnAnimal(DataManager.GetAnimData(extras[i].AnimalName), null);
                }
            }
        }
    }

    /// <summary>
    /// Places an animal in the node, or in a random node of the level's region and node level.
    /// </summary>
    private void SpawnAnimal(AnimalData data, Node node)
    {
        if (data == null)
        {
            return;
        }
        if (node == null)
        {
            // Exits (level 0) and attack-approach nodes are left out while other nodes exist.
            Node[] nodes = Singleton<NodeManager>.Instance.GetLevelNodes(this.levelData.regionIndex, this.levelData.PlaceNodeLevel);
            List<Node> places = new List<Node>();
            for (int i = 0; i < nodes.Length; i++)
            {
                if (this.levelData.PlaceNodeLevel >= 0 || (nodes[i].Level != 0 && !nodes[i].isAttackNode))
                {
                    places.Add(nodes[i]);
                }
            }
            if (places.Count == 0)
            {
                places.AddRange(nodes);
            }
            if (places.Count == 0)
            {
                return;
            }
            node = places[UnityEngine.Random.Range(0, places.Count)];
        }
        Animal animal = Singleton<AnimalFactroy>.Instance.CreateAnim(data, node, this.levelData.regionIndex);
        animal.InitAttackPlayer();
        if (data.animalType == AnimalData.AnimalType.Bird)
        {
            animal.Fly();
        }
    }

    private bool IsTarget(AnimalData data)
    {
        return string.IsNullOrEmpty(this.levelData.target) || data.AnimalName == this.levelData.target;
    }

    private bool IsGoalKill(AnimalData data, Animal.ShotInfo shotInfo)
    {
        string organ = this.levelData.OrgameName;
        return this.IsTarget(data) && (string.IsNullOrEmpty(organ) || (shotInfo != null && shotInfo.bodyData != null && shotInfo.bodyData.BodyName.Contains(organ)));
    }

    /// <summary>
    /// True for the organ the level asks for; a level without an organ has no goal part.
    /// </summary>
    public bool IsShotGoalPart(string bodyName)
    {
        string organ = this.levelData.OrgameName;
        return !string.IsNullOrEmpty(organ) && bodyName.Contains(organ);
    }

    /// <summary>
    /// The kill camera follows the shot that completes the goal.
    /// </summary>
    public bool isNeedStartLastCamera(AllShotInfo allShotInfo)
    {
        return this.levelState == LevelState.NONE && allShotInfo.shotInfo != null && allShotInfo.shotInfo.isLastShot && this.IsGoalKill(allShotInfo.animalData, allShotInfo.shotInfo) && this.killCount + 1 >= this.levelData.goal;
    }

    private void OnAnimalKilled(Animal animal)
    {
        if (this.levelData == null || this.levelState != LevelState.NONE)
        {
            return;
        }
        AllShotInfo kill = new AllShotInfo();
        kill.animalData = animal.Data;
        kill.shotInfo = animal.GetLastShotInfo(false);
        kill.isGoalKill = this.IsGoalKill(kill.animalData, kill.shotInfo);
        this.kills.Add(kill);
        if (kill.isGoalKill)
        {
            this.killCount++;
        }
        if (kill.animalData.animalType == AnimalData.AnimalType.Bird)
        {
            DailyQuestManager.AddProgress(DailyQuestManager.DailyQuestType.DailyQuest_ShotFlying);
        }
        else if (kill.shotInfo != null && kill.shotInfo.bodyData != null)
        {
            DailyQuestManager.DailyQuestType quest;
            if (Enum.TryParse("DailyQuest_" + kill.shotInfo.bodyData.BodyName + "Shot", out quest))
            {
                DailyQuestManager.AddProgress(quest);
            }
        }
        if (this.killCount >= this.levelData.goal)
        {
            this.SetLevelEnd(LevelState.SUCCESS, 2f);
        }
    }

    /// <summary>
    /// Fixes the outcome at once; Messager.OnLevelEnd follows after the delay (game seconds).
    /// </summary>
    public void SetLevelEnd(LevelState state, float delay)
    {
        if (this.levelState != LevelState.NONE)
        {
            return;
        }
        this.levelState = state;
        this.endDelay = Mathf.Max(delay, 0f);
        List<Animal> animals = ListedUnity<Animal>.List;
        for (int i = 0; i < animals.Count; i++)
        {
            animals[i].SetGameEnd();
        }
    }

    /// <summary>
    /// Runs each frame while the level plays (GameManger.Update).
    /// </summary>
    public void Update()
    {
        if (this.levelState != LevelState.NONE)
        {
            if (this.endDelay >= 0f)
            {
                this.endDelay -= Time.deltaTime;
                if (this.endDelay < 0f)
                {
                    Messager.OnLevelEnd(this.levelState);
                }
            }
            return;
        }
        if (SingletonUnity<PlayerCamera>.HasInstance && SingletonUnity<PlayerCamera>.Instance.IsDoingLastShow())
        {
            return;
        }
        this.timeLeft -= Time.deltaTime;
        if (this.timeLeft <= 0f)
        {
            this.timeLeft = 0f;
            Messager.OnLevelTimeEnd(this);
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_TIME_UP);
            this.SetLevelEnd(LevelState.Lost, 1f);
            return;
        }
        int live = 0;
        int liveTargets = 0;
        List<Animal> animals = ListedUnity<Animal>.List;
        for (int i = 0; i < animals.Count; i++)
        {
            if (animals[i].IsAlive && animals[i].gameObject.active)
            {
                live++;
                if (this.IsTarget(animals[i].Data))
                {
                    liveTargets++;
                }
            }
        }
        int missing = this.levelData.goal - this.killCount - liveTargets;
        if (this.levelData.gameMode == LevelData.GameMode.Wave_Mode || this.levelData.gameMode == LevelData.GameMode.Motion_Wave_Mode)
        {
            // Waves: animals that fled or died are replaced by targets.
            int wanted = Mathf.Max(this.levelData.minSpwanCount, live + missing);
            for (int i = live; i < wanted; i++)
            {
                this.SpawnAnimal(DataManager.GetAnimData(this.levelData.target), null);
            }
        }
        else if (missing > 0)
        {
            // Hunts: too few targets left to reach the goal.
            this.SetLevelEnd(LevelState.Lost, 1f);
        }
    }

    public void OnDestroy()
    {
        Messager.AnimalKilled -= new Action<Animal>(this.OnAnimalKilled);
    }

    /// <summary>
    /// Works the rewards out once per level and credits them; only a won level pays. Kills pay
    /// their kill value; the extra of a heart, brain or lung shot is shown as its own bonus, and
    /// the weapon's quality adds its share of the whole.
    /// </summary>
    public void GetReward()
    {
        if (this.rewardGiven)
        {
            return;
        }
        this.rewardGiven = true;
        this.levelReward = this.heartReward = this.brainReward = this.lungReward = this.qualityReward = 0;
        if (this.levelState != LevelState.SUCCESS)
        {
            return;
        }
        this.levelReward = this.levelData.bounsValue;
        for (int i = 0; i < this.kills.Count; i++)
        {
            Animal.ShotInfo shot = this.kills[i].shotInfo;
            float value = shot != null ? shot.needKillValue : this.kills[i].animalData.KillValue;
            int extra = Mathf.Max(0, Mathf.RoundToInt(value - this.kills[i].animalData.KillValue));
            this.levelReward += Mathf.RoundToInt(value) - extra;
            string part = (shot != null && shot.bodyData != null) ? shot.bodyData.BodyName : string.Empty;
            if (part.Contains("Heart"))
            {
                this.heartReward += extra;
            }
            else if (part.Contains("Brain"))
            {
                this.brainReward += extra;
            }
            else if (part.Contains("Lung"))
            {
                this.lungReward += extra;
            }
            else
            {
                this.levelReward += extra;
            }
        }
        int total = this.levelReward + this.heartReward + this.brainReward + this.lungReward;
        this.qualityReward = Mathf.RoundToInt(total * this.weaponQuality);
        PlayerDataManager.AddCoinsOne(total + this.qualityReward);
        PlayerDataManager.Save();
    }

    public int GetLevelReward()
    {
        return this.levelReward;
    }

    public int GetQualityReward()
    {
        return this.qualityReward;
    }

    public int GetHeartReward()
    {
        return this.heartReward;
    }

    public int GetBrainReward()
    {
        return this.brainReward;
    }

    public int GetLungReward()
    {
        return this.lungReward;
    }

    /// <summary>
    /// The mission that follows a won one in its mode; the same one when its list is done.
    /// </summary>
    public LevelData GetNextLevelData(LevelData current)
    {
        LevelData next = null;
        if (current.missionMode == LevelData.MissionMode.LevelMode)
        {
            next = this.GetCurrentMissionByMode(current.RegionName, current.missionMode);
        }
        else if (current.missionMode != LevelData.MissionMode.ChallengeMode)
        {
            next = this.GetRandomLevelData(current.RegionName, current.missionMode);
        }
        return next ?? current;
    }

    /// <summary>
    /// The first mission of the region's list for the mode not yet finished; null when all are.
    /// </summary>
    public LevelData GetCurrentMissionByMode(string regionName, LevelData.MissionMode missionMode)
    {
        List<LevelData> list = DataManager.GetLevelDataList(regionName, missionMode);
        int progress = PlayerDataManager.GetRegionLevelProgress(regionName + missionMode);
        return (list != null && progress < list.Count) ? list[progress] : null;
    }

    public int GetCurrentLevelModeCount(string regionName, LevelData.MissionMode missionMode)
    {
        List<LevelData> list = DataManager.GetLevelDataList(regionName, missionMode);
        return list != null ? list.Count : 0;
    }

    /// <summary>
    /// Share (0..1) of the region's missions of the mode already finished.
    /// </summary>
    public static float GetCurrentMissionProgress(string regionName, LevelData.MissionMode missionMode)
    {
        List<LevelData> list = DataManager.GetLevelDataList(regionName, missionMode);
        if (list == null)
        {
            return 0f;
        }
        return Mathf.Clamp01((float)PlayerDataManager.GetRegionLevelProgress(regionName + missionMode) / list.Count);
    }

    public LevelData GetRandomLevelData(string regionName, LevelData.MissionMode missionMode)
    {
        return this.GetRandomLevelData(regionName, missionMode, 0);
    }

    /// <summary>
    /// The mission offered in slot index of a random mode; it stays until it is won.
    /// </summary>
    public LevelData GetRandomLevelData(string regionName, LevelData.MissionMode missionMode, int index)
    {
        LevelData level = DataManager.GetLevelData(PlayerPrefs.GetString(RandomKey(regionName, missionMode, index), string.Empty), missionMode, regionName);
        return level ?? this.PickRandomLevel(regionName, missionMode, index, null);
    }

    /// <summary>
    /// Replaces every slot holding the mission just won with another one.
    /// </summary>
    public void UpdateRandomMission(string regionName, LevelData levelData)
    {
        for (int i = 0; i < 2; i++)
        {
            if (PlayerPrefs.GetString(RandomKey(regionName, levelData.missionMode, i), string.Empty) == levelData.LevelName)
            {
                this.PickRandomLevel(regionName, levelData.missionMode, i, levelData.LevelName);
            }
        }
        PlayerPrefs.Save();
    }

    private static string RandomKey(string regionName, LevelData.MissionMode missionMode, int index)
    {
        return "random_mission_" + regionName + missionMode + index;
    }

    /// <summary>
    /// Picks among the missions fit for the player's level (randMinLevel..randMaxLevel) that the
    /// other slot and the last won mission do not hold, widening the choice when none is left.
    /// </summary>
    private LevelData PickRandomLevel(string regionName, LevelData.MissionMode missionMode, int index, string lastName)
    {
        List<LevelData> list = DataManager.GetLevelDataList(regionName, missionMode);
        if (list == null)
        {
            return null;
        }
        string other = PlayerPrefs.GetString(RandomKey(regionName, missionMode, 1 - index), string.Empty);
        int playerLevel = PlayerDataManager.GetPlayerLevel();
        List<LevelData> fit = new List<LevelData>();
        for (int pass = 0; pass < 3 && fit.Count == 0; pass++)
        {
            for (int i = 0; i < list.Count; i++)
            {
                LevelData level = list[i];
                bool inRange = playerLevel >= level.randMinLevel && playerLevel <= level.randMaxLevel;
                if ((pass > 0 || inRange) && (pass > 1 || (level.LevelName != other && level.LevelName != lastName)))
                {
                    fit.Add(level);
                }
            }
        }
        LevelData pick = fit[UnityEngine.Random.Range(0, fit.Count)];
        PlayerPrefs.SetString(RandomKey(regionName, missionMode, index), pick.LevelName);
        return pick;
    }
}
