/*
 * Describes one kind of animal: its model and skin names, health, kill reward, walking and running
 * speed and turn limits, and attack timing. GetAnimalHealth and GetDisplayName both read the
 * current level from PerformanceManager, so their results change when that level changes. Display
 * names are looked up through LocalizationText, keyed by displayName with its spaces removed.
 */
using System;
using UnityEngine;
using System.Reflection;

//动物数据结构
[Obfuscation(Exclude = true)]
public class AnimalData
{
    //动物类型
    #region 程序Copy修改
    public enum AnimalType
    {
        Bird,
        Deer,
    }

    //动物的内部名字
    public string AnimalName = "Deer";

    public string AnimalAudioName;
    
    //动物的最大生命值
    public float maxHealth = 100.0f;

    //动物对应的prefab的名字
    public string resName = "Deer";

    //角的类型  如果动物没有挂角   角的类型设置null
    public string hornType = string.Empty;

    // 换皮肤
    public string texture = string.Empty;

    //动物的展示名字
    public string displayName = "Deer";

    //缩放比例
    public float scale = 1f;

    //动物类型
    public AnimalType animalType = AnimalType.Deer;

    //击杀所获得的钱
    public float KillValue = 500;

    //动物的多种状态概率    
    public int attackChance = -1;   //-1为不攻击, 0-100 攻击   0不攻击   100必定攻击

    //动物奔跑状态的参数
    public float minSpeedRun = 1f;
    public float maxSpeedRun = 4f;
    public float accSpeedRun = 10f;
    public float deccSpeedRun = 10f;

    //动物转弯的加速度  单位为度/s
    public float turnAccRun = 100f;


    //动物行走状态的参数
    public float minSpeedWalk;
    public float maxSpeedWalk = 0.5f;
    public float accSpeedWalk = 0.2f;
    public float deccSpeedWalk = 0.4f;


    //动物转弯的加速度  单位为度/s
    public float turnAccWalk = 50f;

    //动物攻击距离相机的距离
    public float attackDistanceFromCamera = 3.5f;

    public float attackStartTime = 0.41f;
    public float attackEndTime = 0.5f;
    public string displayNamePlural = string.Empty;
    public string yName = string.Empty;

    /// <summary>
    /// Only at the Low performance level does the hit organ lower the health to beat. The organ is
    /// matched by substring in the order Lung, Heart, Head, Brain: with maxHealth 100, a "Heart"
    /// hit gives 50 and a "Lung" hit about 66.7. At other levels, or for any other organ, maxHealth
    /// is returned unchanged.
    /// </summary>
    public float GetAnimalHealth(string organ)
    {
        float curHealth = maxHealth;

        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Low)
        {
            if (organ.Contains("Lung"))
            {
                curHealth /= 1.5f;
            }
            else if (organ.Contains("Heart"))
            {
                curHealth /= 2f;
            }
            else if (organ.Contains("Head"))
            {
                curHealth /= 1.5f;
            }
            else if (organ.Contains("Brain"))
            {
                curHealth /= 2;
            }
        }

        return curHealth;
    }

    public string GetDisplayName(int count)
    {
        // At the Low performance level a non-empty yName forces the singular name, whatever the
        // count.
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() == PerformanceManager.PerformanceLevel.Low
            && !string.IsNullOrEmpty(yName))
        {
            return GetLocalDisplayName(false);
        }
        // The plural is chosen only for a count above 1 when displayNamePlural is set; its text is
        // never read, so it only switches the plural on.
        if (count > 1 && !string.IsNullOrEmpty(displayNamePlural))//其他语言不考虑单品
        {
            return GetLocalDisplayName(true);
        }
        return GetLocalDisplayName(false);
    }

    private string GetLocalDisplayName(bool isPlural)
    {
        // The key is displayName without spaces, so "Red Deer" looks up "RedDeer". Only English
        // appends an "s" for the plural; other languages return the same text as the singular.
        string localName = LocalizationText.GetLocalizeTextByKey(this.displayName.Replace(" ", string.Empty));
        if (isPlural && LocalizationText.CurLanguage == LocalizationText.GameLanguage.Language_EN)
        {
            localName += "s";
        }

        return localName;
    }
    #endregion
}
