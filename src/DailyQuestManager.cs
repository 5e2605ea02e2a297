/*
 * Keeps the day's quests and per-type progress in static arrays mirrored to PlayerPrefs. Init must
 * run before any other member, since it allocates both arrays. On the same UTC day it reloads
 * quests and counters; on a new day it draws new quests and zeros the counters. AddProgress raises
 * one counter and moves fulfilled unfinished quests to state 1, while the UI reads GetProgress and
 * ChackGetTips and claims with ChangeMissionState and GetReward. Each quest is an int[5] of type,
 * target count, reward type, reward amount and state.
 */
using System;
using UnityEngine;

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
        // One counter per DailyQuestType value, ten in all, indexed by the type's integer value.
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
        int questType = (int)type;
        // Counters keep rising past a target; the check below uses >=, so overshooting still
        // completes a quest.
        missionProgress[questType]++;
        PlayerPrefs.SetInt("DayMissionProgress" + questType, missionProgress[questType]);
        for (int i = 0; i < missions.Length; i++)
        {
            // Only state-0 quests move, so a quest already ready or claimed is never set back to
            // 1.
            if (missions[i][0] == questType && missions[i][4] == 0 && missionProgress[questType] >= missions[i][1])
            {
                ChangeMissionState(i, 1);
            }
        }
    }

    public static int GetProgress(int type)
    {
        return missionProgress[type];
    }

    public static void ChangeMissionState(int index, int state)
    {
        missions[index][4] = state;
        PlayerPrefs.SetInt("DayMissionState" + index, state);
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
        int rewardType;
        // Marks types already drawn so the quests get distinct types; the do-while draws again
        // until it hits an unused one.
        bool[] hasRandomed = new bool[10];
        for (int i = 0; i < missions.Length; i++)
        {
            do
            {
                questType = NGUITools.RandomRange(0, 9);
            } while (hasRandomed[questType]);
            hasRandomed[questType] = true;
            int count = NGUITools.RandomRange(3, 10);
            rewardType = NGUITools.RandomRange(0, 3);
            // The reward is computed from the drawn count even when the target is then forced to
            // 1.
            int rewardNum = RandomRewardNumByType(rewardType, count);
            missions[i] = new int[5];
            missions[i][0] = questType;
            missions[i][1] = count;
            // Types 7 to 9, the two mode quests and the boom quest, need a single completion;
            // flying and shot quests keep the drawn count.
            if (questType > 6)
            {
                missions[i][1] = 1;
            }
            missions[i][2] = rewardType;
            missions[i][3] = rewardNum;
            missions[i][4] = 0;
        }
        // Saved at once so a restart on the same day reloads these quests.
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
            // Missing keys read as 0, giving a brain-shot quest with target 0 and a money reward
            // of 0.
            missions[i][4] = PlayerPrefs.GetInt("DayMissionState" + i, 0);
        }
    }

    /// <summary>
    /// For count 7: money 700, gem 35, coolant 1 + 7/6 = 2 by integer division, boom always 1; an
    /// unknown type gives 0.
    /// </summary>
    private static int RandomRewardNumByType(int type, int count)
    {
        int result = 0;
        switch (type)
        {
            case (int)RewardType.Reward_Money:
                result = count * 100;
                break;

            case (int)RewardType.Reward_Gem:
                result = count * 5;
                break;

            case (int)RewardType.Reward_Coolant:
                result = 1 + count / 6;
                break;

            case (int)RewardType.Reward_Boom:
                result = 1;
                break;
        }
        return result;
    }

    public static void GetReward(int type, int amount)
    {
        // Reward types outside the four cases grant nothing.
        switch (type)
        {
            case (int)RewardType.Reward_Money:
                PlayerDataManager.AddCoinsOne(amount);
                break;

            case (int)RewardType.Reward_Gem:
                PlayerDataManager.AddConisTwo(amount);
                break;

            case (int)RewardType.Reward_Coolant:
                PlayerDataManager.AddBattery(amount);
                break;

            case (int)RewardType.Reward_Boom:
                PlayerDataManager.AddDrink(amount);
                break;
        }
    }
}
