using System;
using UnityEngine;

/// <summary>
/// Keeps three daily missions and a progress counter per quest type in PlayerPrefs.
/// </summary>
public class DailyQuestManager
{
    public enum RewardType
    {
        Reward_Money,
        Reward_Gem,
        Reward_Coolant,
        Reward_Boom
    }

    public enum DailyQuestType
    {
        DailyQuest_BrainShot,
        DailyQuest_HeartShot,
        DailyQuest_HeadShot,
        DailyQuest_LungShot,
        DailyQuest_NeckShot,
        DailyQuest_BodyShot,
        DailyQuest_ShotFlying,
        DailyQuest_SpecialMode,
        DailyQuest_ChallengeMode,
        DailyQuest_UseBoom,
    }

    private static int missionNumber = 3;

    public static int[][] missions;

    private static int[] missionProgress;

    private static int PreLoginDay
    {
        get { return PlayerPrefs.GetInt("PreLoginDay", 0); }
        set { PlayerPrefs.SetInt("PreLoginDay", value); }
    }

    public static void Init()
    {
        missions = new int[missionNumber][];
        missionProgress = new int[Enum.GetValues(typeof(DailyQuestManager.DailyQuestType)).Length];
        // The day is counted in whole UTC days since 0001-01-01, so the same date in another month
        // is another day.
        if (PreLoginDay == DateTime.UtcNow.Subtract(DateTime.MinValue).Days)
        {
            LoadMission();
            for (int i = 0; i < missionProgress.Length; i++)
            {
                missionProgress[i] = PlayerPrefs.GetInt("DayMissionProgress" + i, 0);
            }
        }
        else
        {
            PreLoginDay = DateTime.UtcNow.Subtract(DateTime.MinValue).Days;
            RandomMission();
            for (int i = 0; i < missionProgress.Length; i++)
            {
                missionProgress[i] = 0;
                PlayerPrefs.SetInt("DayMissionProgress" + i, 0);
            }
        }
    }

    public static void AddProgress(DailyQuestManager.DailyQuestType type)
    {
        int ntype = (int)type;
        // Progress is counted for every quest type, even one with no current mission.
        missionProgress[ntype]++;
        PlayerPrefs.SetInt("DayMissionProgress" + ntype, missionProgress[ntype]);
        for (int i = 0; i < missions.Length; i++)
        {
            // Only missions still at state 0 advance, so a claimed mission is never set back to
            // claimable.
            if (missions[i][0] == ntype && missions[i][4] == 0 && missionProgress[ntype] >= missions[i][1])
            {
                ChangeMissionState(i, 1);
            }
        }
    }

    public static int GetProgress(int type)
    {
        return missionProgress[type];
    }

    /// <summary>
    /// Only the state is saved here. The other mission fields are written in SaveMission.
    /// </summary>
    public static void ChangeMissionState(int indx, int state)
    {
        missions[indx][4] = state;
        PlayerPrefs.SetInt("DayMissionState" + indx, state);
    }

    public static bool ChackGetTips()
    {
        for (int i = 0; i < missions.Length; i++)
        {
            if (missions[i][4] == 1)
            {
                return true;
            }
        }
        return false;
    }

    private static void RandomMission()
    {
        int questType;
        int randomIndex;
        bool[] hasRandomed = new bool[10];
        for (int i = 0; i < missions.Length; i++)
        {
            do
            {
                // Types are drawn from 0 to 8 only, so type 9 is never chosen. hasRandomed stops
                // repeats, and it needs at least three distinct values to end.
                questType = NGUITools.RandomRange(0, 9);
            } while (hasRandomed[questType]);
            hasRandomed[questType] = true;
            // Targets run from 3 to 9, and the reward type runs from 0 to 2.
            int count = NGUITools.RandomRange(3, 10);
            randomIndex = NGUITools.RandomRange(0, 3);
            // The reward uses the count drawn before the override below. Mode and boom missions
            // therefore still pay on the 3 to 9 value.
            int rewardNum = RandomRewardNumByType(randomIndex, count);
            missions[i] = new int[5];
            missions[i][0] = questType;
            missions[i][1] = count;
            // Types 7 and up are one-time tasks, so their target becomes 1.
            if (questType > 6)
            {
                missions[i][1] = 1;
            }
            missions[i][2] = randomIndex;
            missions[i][3] = rewardNum;
            missions[i][4] = 0;
        }
        SaveMission();
    }

    private static void SaveMission()
    {
        for (int i = 0; i < missions.Length; i++)
        {
            PlayerPrefs.SetInt("DayMissionType" + i, missions[i][0]);
            PlayerPrefs.SetInt("DayMissionNum" + i, missions[i][1]);
            PlayerPrefs.SetInt("DayMissionRewardType" + i, missions[i][2]);
            PlayerPrefs.SetInt("DayMissionRewardNum" + i, missions[i][3]);
            PlayerPrefs.SetInt("DayMissionState" + i, missions[i][4]);
        }
    }

    private static void LoadMission()
    {
        for (int i = 0; i < missions.Length; i++)
        {
            missions[i] = new int[5];
            missions[i][0] = PlayerPrefs.GetInt("DayMissionType" + i, 0);
            missions[i][1] = PlayerPrefs.GetInt("DayMissionNum" + i, 0);
            missions[i][2] = PlayerPrefs.GetInt("DayMissionRewardType" + i, 0);
            missions[i][3] = PlayerPrefs.GetInt("DayMissionRewardNum" + i, 0);
            missions[i][4] = PlayerPrefs.GetInt("DayMissionState" + i, 0);
        }
    }

    /// <summary>
    /// For count 9 the rewards are 900 money, 45 gems, 2 coolant from 1 + 9/6 in integer division,
    /// and 1 boom. An unknown type gives 0.
    /// </summary>
    private static int RandomRewardNumByType(int type, int mNum)
    {
        int result = 0;
        switch (type)
        {
            case 0:
                result = mNum * 100;
                break;

            case 1:
                result = mNum * 5;
                break;

            case 2:
                result = 1 + mNum / 6;
                break;

            case 3:
                result = 1;
                break;
        }
        return result;
    }

    public static void GetReward(int type, int num)
    {
        switch (type)
        {
            case 0:
                PlayerDataManager.AddCoinsOne(num);
                break;

            case 1:
                PlayerDataManager.AddConisTwo(num);
                break;

            case 2:
                PlayerDataManager.AddBattery(num);
                break;

            case 3:
                PlayerDataManager.AddDrink(num);
                break;
        }
    }
}
