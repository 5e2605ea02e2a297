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
    /// <summary>
    /// Classifies the device lazily on first request.
    /// </summary>
    public PerformanceLevel GetCurrentPerFormanceLevel()
    {
        if(!isInited)
        {
            Init();
        }
        return performanceLevel;
    }
    /// <summary>
    /// Static, so the tier is worked out once per run whatever the instance count.
    /// </summary>
    static bool isInited = false;
    static PerformanceLevel performanceLevel = PerformanceLevel.Medium;
    
    public void Init()
    {
        if(!isInited)
        {
            // Set first, so a repeat call does nothing even if classification fails midway.
            isInited = true; 
            // Screen size is read once; rotating or resizing later does not change the tier.
            int width = Screen.width;
            int height = Screen.height;
            int memery = SystemInfo.systemMemorySize;
            int memeryGrahi = SystemInfo.graphicsMemorySize;
            // Starts at the highest tier; each branch below may only lower it.
            performanceLevel = PerformanceLevel.Hight;
            // Width uses <= and height uses <, so 321x240 counts as this smallest band but 320x241
            // does not.
            if (width <= 321 && height < 241)
            {
                if (memery >= 350 && memeryGrahi >= 140)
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
                // Within this band, graphics memory under 65 MB drops to Lowest regardless of
                // system memory.
                if (memeryGrahi < 65)
                {
                    performanceLevel = PerformanceLevel.Lowest;
                }
                else if (memery >= 400 && memeryGrahi >= 125)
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
				 if (memeryGrahi >= 65 && memery >= 250)
				{
					if (memeryGrahi >= 140 && memery >= 500)
					{
						// Devices meeting 160 MB graphics and 769 MB system memory keep the
						// starting High tier.
						if (memeryGrahi >= 160 && memery >= 769)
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
				if (memeryGrahi >= 60 && memery >= 250)
				{
					if (memeryGrahi >= 60 && memery >= 500)
					{
						// Passing 500 MB system memory but below 160 MB graphics leaves the
						// starting High tier unchanged here.
						if (memeryGrahi >= 160)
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
				// Any larger screen is High with at least 60 MB graphics and 400 MB system memory,
				// otherwise Medium.
				if (memeryGrahi >= 60 && memery >= 400)
				{

				}
				else
				{
					performanceLevel = PerformanceLevel.Medium;
				}
			}
            // Runs after the tier is fixed so the performance parameters follow it.
            PlayerDataManager.InitPerformanceParm();
        }
    }

}
