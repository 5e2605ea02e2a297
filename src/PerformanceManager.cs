/*
 * Sorts the device into one of four tiers from its screen size in pixels and Unity's reported
 * system and graphics memory in megabytes. The result is kept in static fields, so it is computed
 * once per run and shared by every caller. A query runs Init on first use, and Init finishes by
 * calling PlayerDataManager.InitPerformanceParm.
 */
using UnityEngine;
/// <summary>
/// 机器分类管理的管理器
/// 机器自动分类 ： 最低 低端 中端 高端
/// </summary>

public class PerformanceManager : Singleton<PerformanceManager> {

    public enum PerformanceLevel
    {
        Lowest,
        Low,
        Medium,
        Hight
    }
    public PerformanceLevel GetCurrentPerFormanceLevel()
    {
        if(!isInited)
        {
            Init();
        }
        return performanceLevel;
    }
    static bool isInited = false;
    static PerformanceLevel performanceLevel = PerformanceLevel.Medium;
    
    public void Init()
    {
        if(!isInited)
        {
            // Set before measuring, so every later Init or query returns the cached tier.
            isInited = true; 
            int width = Screen.width;
            int height = Screen.height;
            int systemMemory = SystemInfo.systemMemorySize;
            int graphicsMemory = SystemInfo.graphicsMemorySize;
            // Starts at the top tier, so any branch that assigns nothing keeps Hight; for example,
            // 854×480 with 150 graphics and 600 system memory reaches the else branch and stays
            // Hight.
            performanceLevel = PerformanceLevel.Hight;
            // Screen bands are tested from smallest to largest, so the first band that fits
            // decides which memory thresholds apply.
            if (width <= 321 && height < 241)
            {
                if (systemMemory >= 350 && graphicsMemory >= 140)
                {
                    performanceLevel = PerformanceLevel.Low;
                }
                else
                {
                    performanceLevel = PerformanceLevel.Lowest;
                }
            }
            else if (width <= 481 && height < 321)
            {
                if (graphicsMemory < 65)
                {
                    performanceLevel = PerformanceLevel.Lowest;
                }
                else if (systemMemory >= 400 && graphicsMemory >= 125)
                {
					performanceLevel = PerformanceLevel.Medium;
				}
				else
				{
					performanceLevel = PerformanceLevel.Low;
				}
			}
			else if (width <= 900 && height < 500)
			{
				 if (graphicsMemory >= 65 && systemMemory >= 250)
				{
					if (graphicsMemory >= 140 && systemMemory >= 500)
					{
						if (graphicsMemory >= 160 && systemMemory >= 769)
						{

						}
						else
						{
							performanceLevel = PerformanceLevel.Hight;
						}

					}
					else
					{
						performanceLevel = PerformanceLevel.Medium;
					}

				}
				else
				{
					performanceLevel = PerformanceLevel.Low;
				}
			}
			else if (width < 1000 && height < 550)
			{
				if (graphicsMemory >= 60 && systemMemory >= 250)
				{
					if (graphicsMemory >= 60 && systemMemory >= 500)
					{
						if (graphicsMemory >= 160)
						{
							performanceLevel = PerformanceLevel.Hight;
						}
					}
					else
					{
						performanceLevel = PerformanceLevel.Medium;
					}

				}
				else
				{
					performanceLevel = PerformanceLevel.Low;
				}
			}
			else
			{
				// For screens beyond every band, 60 graphics and 400 system memory or more keep
				// Hight, and anything lower drops to Medium.
				if (graphicsMemory >= 60 && systemMemory >= 400)
				{

				}
				else
				{
					performanceLevel = PerformanceLevel.Medium;
				}
			}
            PlayerDataManager.InitPerformanceParm();
        }
    }

}
