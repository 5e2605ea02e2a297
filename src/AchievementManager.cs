using UnityEngine;

/// <summary>
/// Progress of the achievements of the AchievementData table, kept in PlayerPrefs: the count, the
/// last claimed tier (getGrade) and the last tier announced by a toast (currentTipsIndex).
/// </summary>
public class AchievementManager : Singleton<AchievementManager>
{
    public enum AchievementState
    {
        IN_PROGRESS,
        WAIT_GET,
        FINISH
    }

    public void InitAchievement()
    {
        foreach (AchievementData data in DataManager.GetAchievementList())
        {
            data.count = PlayerPrefs.GetInt("achievement_count_" + data.achievementName, 0);
            data.getGrade = PlayerPrefs.GetInt("achievement_get_" + data.achievementName, -1);
            data.currentTipsIndex = PlayerPrefs.GetInt("achievement_tips_" + data.achievementName, -1);
            UpdateGrade(data);
        }
    }

    private void UpdateGrade(AchievementData data)
    {
        data.currentGrade = -1;
        for (int i = 0; i < data.GradeValue.Length; i++)
        {
            if (data.count >= data.GradeValue[i])
            {
                data.currentGrade = i;
            }
        }
    }

    private void Save(AchievementData data)
    {
        PlayerPrefs.SetInt("achievement_count_" + data.achievementName, data.count);
        PlayerPrefs.SetInt("achievement_get_" + data.achievementName, data.getGrade);
        PlayerPrefs.SetInt("achievement_tips_" + data.achievementName, data.currentTipsIndex);
    }

    /// <summary>
    /// The number of achievements with a tier to claim.
    /// </summary>
    public int GetAchievementState()
    {
        return DataManager.GetAchievementList().FindAll(data => GetAchievementState(data) == AchievementState.WAIT_GET).Count;
    }

    public AchievementState GetAchievementState(AchievementData data)
    {
        if (data.currentGrade > data.getGrade)
        {
            return AchievementState.WAIT_GET;
        }
        return data.getGrade + 1 >= data.achievementGradeCount ? AchievementState.FINISH : AchievementState.IN_PROGRESS;
    }

    /// <summary>
    /// The reward of the next tier to claim.
    /// </summary>
    public int GetReward(AchievementData data)
    {
        return data.RewardValue[Mathf.Clamp(data.getGrade + 1, 0, data.achievementGradeCount - 1)];
    }

    /// <summary>
    /// Claims the next tier and returns its reward for the caller to credit; 0 when none is due.
    /// </summary>
    public int GetAchievementReward(AchievementData data)
    {
        if (GetAchievementState(data) != AchievementState.WAIT_GET)
        {
            return 0;
        }
        int reward = GetReward(data);
        data.getGrade++;
        Save(data);
        return reward;
    }

    /// <summary>
    /// Counts one for each achievement of the type whose achievementRequire1 is empty or the key.
    /// </summary>
    private void AddCount(AchievementData.AchievementType type, string key)
    {
        foreach (AchievementData data in DataManager.GetAchievementList())
        {
            if (data.achievementType == type && (string.IsNullOrEmpty(data.achievementRequire1) || data.achievementRequire1 == key))
            {
                data.count++;
                UpdateGrade(data);
                Save(data);
            }
        }
    }

    public void AddAchievementBuyWeapon(WeaponTableData weaponTable)
    {
        AddCount(AchievementData.AchievementType.WEAPON_OWN_COUNT, weaponTable.BaseData.tableName);
        AddCount(AchievementData.AchievementType.WEAPON_BUY_SPEC, weaponTable.BaseData.tableName);
    }

    /// <summary>
    /// Called after each won level-mode mission; counts once the region has no level-mode mission left.
    /// </summary>
    public void AddChievementRegionFinish(LevelData levelData)
    {
        if (SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.GetCurrentMissionByMode(levelData.RegionName, LevelData.MissionMode.LevelMode) == null)
        {
            AddCount(AchievementData.AchievementType.REGION_FINISH, levelData.RegionName);
        }
    }

    public void AddAchievementSummoner()
    {
        AddCount(AchievementData.AchievementType.ITEM_SUMMONER, null);
    }

    /// <summary>
    /// Announces one newly reached tier with the top menu's toast.
    /// </summary>
    public void showAchievement()
    {
        foreach (AchievementData data in DataManager.GetAchievementList())
        {
            if (data.isTips)
            {
                data.currentTipsIndex = data.currentGrade;
                Save(data);
                SingletonUnity<UITopMenu>.Instance.Toast(data, 2f);
                return;
            }
        }
    }
}
