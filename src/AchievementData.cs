/*
 * Holds one achievement's configured thresholds, rewards, requirement texts and progress counters,
 * and exposes them as arrays and a localized description. GradeValue and RewardValue pack the
 * per-grade fields into arrays built on first read, and Description puts the threshold of the next
 * grade into a localized template.
 */
using System;

using UnityEngine;

//成就的资料类
[System.Reflection.Obfuscation(Exclude = true)]
public class AchievementData
{
    //成就的类型
    public enum AchievementType
    {
        ANIMAL_COUNT = 0,           //击杀动物数量
        ANIMAL_WEAPON_COUNT,        //武器击杀动物数量
        ANIMAL_ORGAN_COUNT,         //器官击杀动物数量
        ANIMAL_ENVIRONMENT_COUNT,   //场景击杀动物数量
        ANIMAL_WEAPON_BIRD,         //每种武器击杀同一种动物数量

        WEAPON_UPGRADE_COUNT,       //武器升级次数
        WEAPON_UPGRADE_FINISH_COUNT,//武器升到满级的数量
        WEAPON_OWN_COUNT,           //拥有武器数量
        WEAPON_BUY_SPEC,            //购买特定武器

        ITEM_DRINK,                 //冷却饮料的使用次数
        ITEM_SUMMONER,              //召唤炸弹的使用次数
        ITEM_BATTERY,               //爽炸电池的使用次数

        REGION_FINISH,              //区域解锁数量
    }
    //成就奖励类型
    public enum RewardType
    {
        MONEY,                      //金币
        DIAMOND,                    //钻石

        DRINK,                      //冷却饮料
        SUMMONER,                   //召唤炸弹
        BATTERY,                    //爽炸电池
    }

    //成就的名称
    public string achievementName;
    //成就的阶数
    public int achievementGradeCount = 1;
    //成就的类型
    public AchievementType achievementType;

    //当前成就阶级
    public int currentGrade = -1;
    /// <summary>
    /// Description and AchievementItem treat getGrade + 1 as the next grade, so the default of -1
    /// points at the first grade.
    /// </summary>
    public int getGrade = -1;

    //成就亮灯的数值 (只有1阶)
    public int gradeOneValue;
    //成就亮灯的数值 (2阶)
    public int gradeTwoValue;
    //成就亮灯的数值 (3阶)
    public int gradeThirdValue;

    //奖励物质类型
    public RewardType rewardType;
    //获取奖励数值（第一阶）
    public int rewardOneValue;
    //获取奖励数值（第二阶）
    public int rewardTwoValue;
    //获取奖励数值（第三阶）
    public int rewardThirdValue;

    //需求条件 1 (文本，如要求武器编号)
    public string achievementRequire1;
    //需求条件 2 (文本)
    public string achievementRequire2;

    //描述文档
    public string description;
    //标题
    public string title;

    //当前数值
    public int count;

    /// <summary>
    /// Compared with currentGrade in isTips; starting at -1 means any reached grade of 0 or more
    /// makes isTips true.
    /// </summary>
    public int currentTipsIndex = -1;

    //描述
    public string Description
    {
        get
        {
            // The key drops every "achie" from the name, so a name of "achie5" reads the key
            // "AchievementDescription5".
            string template = LocalizationText.GetLocalizeTextByKey("AchievementDescription" + achievementName.Replace("achie", string.Empty));
            // Every "*" becomes the next grade's threshold, clamped to the last grade: getGrade -1
            // shows index 0, and getGrade 2 with three grades stays on index 2.
            return template.Replace("*", GradeValue[Mathf.Clamp(getGrade + 1, 0, achievementGradeCount - 1)].ToString());
        }
    }

    /// <summary>
    /// Built once by GradeValue; later changes to the grade fields or achievementGradeCount do not
    /// reach it.
    /// </summary>
    private int[] gradeValue;

    //数组模式取数
    public int[] GradeValue
    {
        get
        {
            if (gradeValue == null)
            {
                // Length follows achievementGradeCount, which must be at least 1 for index 0 to
                // exist; grades past the third stay 0.
                gradeValue = new int[achievementGradeCount];
                gradeValue[0] = gradeOneValue;
                if (achievementGradeCount > 1) gradeValue[1] = gradeTwoValue;
                if (achievementGradeCount > 2) gradeValue[2] = gradeThirdValue;
            }
            return gradeValue;
        }
    }

    public bool isTips
    {
        get
        {
            return currentTipsIndex < currentGrade;
        }
    }

    /// <summary>
    /// Cached the same way as gradeValue, with the same length rule.
    /// </summary>
    private int[] rewardValue;

    //数组模式 取数
    public int[] RewardValue
    {
        get
        {
            if (rewardValue == null)
            {
                rewardValue = new int[achievementGradeCount];
                rewardValue[0] = rewardOneValue;
                if (achievementGradeCount > 1) rewardValue[1] = rewardTwoValue;
                if (achievementGradeCount > 2) rewardValue[2] = rewardThirdValue;
            }
            return rewardValue;
        }
    }

}
