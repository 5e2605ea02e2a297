using UnityEngine;

/// <summary>
/// A story stage ("Story/<story>"): its kind, the zombie types it sends, and its score. The
/// StoryController starts it and sends it the shots (addShot, addHeadShot) and the deaths
/// (OnMissionFailed).
/// </summary>
public class SFSM_Sniper_Zombie : MonoBehaviour
{
    public enum StoryType
    {
        Kill,
        Time
    }

    public enum StoryEnemyType
    {
        Normal,
        // An NPC to keep alive.
        Protect
    }

    public StoryType storyType;
    public StoryEnemyType storyEnemyType;
    public string[] zombieTypes;
    public IStoryController storyController;
    public StaticMissionContent.Mission mission;
    public bool isOver;
    public int shots;
    public int headShots;
    // Headshot gold earned on this stage, already at the mission's rate.
    public int gold;

    void addShot()
    {
        shots++;
    }

    void addHeadShot(int headShotGold)
    {
        headShots++;
        gold += headShotGold;
        GameZomSetting.GetInstance().addGold(headShotGold);
        GameZomSetting.GetInstance().save();
    }

    void OnMissionFailed()
    {
        isOver = true;
        Debug.Log("Mission failed: " + mission.story);
        // Back to where the mission was chosen, recommending the first item or gear the player has none of.
        GameZomSetting setting = GameZomSetting.GetInstance();
        LevelController.GetInstance().transmitObject = setting.weaponConfiguration.failRecommendItems.Find(f => setting.getPackItemNum(f.item.id) <= 0);
        LevelController.GetInstance().backLastLevel();
    }
}
