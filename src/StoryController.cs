/*
 * Runs the story mission in a loaded scene and relays gameplay events between the story's
 * SFSM_Sniper_Zombie state machine and the sniper UI. When a level loads, it takes
 * LevelController.nextMission, finds or spawns the story object named after it and wires it up
 * through startStory. A second later it records which zombie types the player has now met, saves
 * them and shows any new ones. Shots, deaths and timer updates are later forwarded to the current
 * story object by SendMessage or to snipUIManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StoryController : MonoBehaviour ,IStoryController
{
    public GameObject currentStoryGameObject { get; set; }
    public bool isProtectMode;
    public SnipUIManager snipUIManager;
    public string currentStoryName;
    private float _protectTargetHpRate;
    /// <summary>
    /// False until startStory has set a story object; after that it mirrors the state machine's
    /// flag.
    /// </summary>
    public bool isOver
    {
        get
        {
            if (currentStoryGameObject == null)
            {
                return false;
            }
            return currentStoryGameObject.GetComponent<SFSM_Sniper_Zombie>().isOver;
        }
    }
    public float protectTargetHpRate
    {
        get{
            return _protectTargetHpRate;
        }
    }
    public void addKillStreakGold(int gold)
    {
        
    }

    public void updateKillStreak(int num)
    {
        snipUIManager.OnUpdateKillStreak(num);
    }
    
    WeaponConfiguration.Glove glove;

    void Start()
    {
        Debug.Log("StoryController start");
        snipUIManager.storyController = this;
        glove = GameZomSetting.GetInstance().gloveWithId(GameZomSetting.GetInstance().playerConfiguration.glove.itemId);
    }

    StaticMissionContent.Mission mission;
    /// <summary>
    /// Gold multiplier from the equipped glove: increaseCash 0.2 gives 1.2; with no glove found it
    /// is 1.
    /// </summary>
    public float goldRate()
    {
        if (glove == null) return 1;
        return glove.increaseCash + 1;
    }

    /// <summary>
    /// Scales gold by the mission's zombieCashRate only while a story is running, truncating to
    /// int: 10 gold at rate 1.5 becomes 15. Without a story the unscaled amount is still shown.
    /// </summary>
    public void addHeadShot(int gold)
    {
        double rate = 1;
        if (currentStoryGameObject != null)
        {
            rate = mission.zombieCashRate;
            gold = (int)(gold * rate);
            currentStoryGameObject.SendMessage("addHeadShot", gold);
        }
        snipUIManager.ShowHeadShot(gold);
    }

    public void addShot()
    {
        if (currentStoryGameObject != null)
        {
            currentStoryGameObject.SendMessage("addShot");
        }
    }

    /// <summary>
    /// Picks up the mission handed over by LevelController; nothing happens when it is null.
    /// </summary>
    void OnLevelWasLoaded()
    {
        mission = LevelController.nextMission;
        Debug.Log("StoryController Get storyName:" + (mission != null ? mission.story : null));
        if (mission != null)
        {
            GameObject story = GameObject.Find(mission.story);
            if (story == null)
            {
                story= Instantiate(Resources.Load("Story/" + mission.story)) as GameObject;
            }
            // Instantiate names the copy with a (Clone) suffix, so this rename is what lets
            // continueMission find it again by story name.
            story.name = mission.story;
            var sm = story.GetComponent<SFSM_Sniper_Zombie>();
            startStory(sm, mission);
            StartCoroutine(checkMeetZombiesDelay(sm));
        }
    }

    /// <summary>
    /// Returns false only when previously unseen types were shown to the player. The array edited
    /// below is the state machine's own zombieTypes, so the Run removal also changes
    /// sm.zombieTypes.
    /// </summary>
    private bool checkMeetZombies(SFSM_Sniper_Zombie sm)
    {
        string[] meetArray = GameZomSetting.GetInstance().playerConfiguration.meetZombieTypes;
        string[] nowTypeArray = sm.zombieTypes;
        for (int k = 0; k < nowTypeArray.Length; k++)
        {
            if (nowTypeArray[k].Contains("Run"))
            {
                // Removes the first Run only: ZombieRun becomes Zombie, so running and walking
                // variants count as one type.
                nowTypeArray[k] = nowTypeArray[k].Remove(nowTypeArray[k].IndexOf("Run"), 3);
            }
        }
        List<string> uniqueNowTypeList = new List<string>();
        for(int k=0;k<nowTypeArray.Length;k++){
            if (!uniqueNowTypeList.Contains(nowTypeArray[k]))
            {
                uniqueNowTypeList.Add(nowTypeArray[k]);
            }
        }
        nowTypeArray = uniqueNowTypeList.ToArray();
        var newTypes = new List<string>();
        var allTypes = new Dictionary<string,bool>();
        // On the first record every current type is stored and nothing is shown.
        if (meetArray == null || meetArray.Length <= 0)
        {
            meetArray = nowTypeArray;
            GameZomSetting.GetInstance().playerConfiguration.meetZombieTypes = meetArray;
            GameZomSetting.GetInstance().save();
            return true;
        }
        for (int i = 0; i < nowTypeArray.Length; i++)
        {
            var isMeet = false;
            allTypes[nowTypeArray[i]] = true;
            for (int j = 0; j < meetArray.Length; j++)
            {
                if (nowTypeArray[i] == meetArray[j])
                {
                    isMeet = true;
                }
            }
            if (!isMeet)
            {
                newTypes.Add(nowTypeArray[i]);
            }
        }
        for (int j = 0; j < meetArray.Length; j++)
        {
            allTypes[meetArray[j]] = true;
        }

        // Old and new names merge through the dictionary keys, so each type is saved once.
        int index=0;
        string[] uniqueArray = new string[allTypes.Count];
        foreach(var key in allTypes.Keys){
            uniqueArray[index++] = key;
        }
        GameZomSetting.GetInstance().playerConfiguration.meetZombieTypes = uniqueArray;
        GameZomSetting.GetInstance().save();
        // Tutorial stories still save the types but skip the popup.
        if (newTypes.Count > 0 && !currentStoryName.StartsWith("Tutorials"))
        {
            Debug.Log("new Zombies:" + newTypes);
            snipUIManager.ShowNewZombieTypeController(newTypes.ToArray());
            return false;
        }
        return true;
        
    }
    private IEnumerator checkMeetZombiesDelay(SFSM_Sniper_Zombie sm)
    {
        // Waits one second after loading before checking; the result is discarded.
        yield return new WaitForSeconds(1);
        checkMeetZombies(sm);
    }

    /// <summary>
    /// Restarts the current mission's story object without the met-zombie check.
    /// </summary>
    public void continueMission()
    {
        if (mission != null)
        {
            GameObject story = GameObject.Find(mission.story);
            if (story == null)
            {
                story = Instantiate(Resources.Load("Story/" + mission.story)) as GameObject;
            }
            story.name = mission.story;
            var sm = story.GetComponent<SFSM_Sniper_Zombie>();
            startStory(sm, mission);
        }
    }

    public void OnPlayerDie()
    {
        if (currentStoryGameObject != null)
        {
            currentStoryGameObject.SendMessage("OnMissionFailed");
        }
    }

    public void OnNPCDie()
    {
        currentStoryGameObject.SendMessage("OnMissionFailed");
    }

    public void OnNPCUpdateHp(float rate)
    {
        snipUIManager.OnUpdateHp(rate,-1);
        // Stored for protectTargetHpRate after the UI is updated.
        _protectTargetHpRate = rate;
    }

    public void OnUpdateTime(float time)
    {
        if (snipUIManager != null)
        {
            snipUIManager.OnUpdateTime(time);
        }
    }

    public void OnUpdateKillNum(int num,int sum)
    {
        if (snipUIManager != null)
        {
            snipUIManager.OnUpdateKillNum(num, sum);
        }
    }

    /// <summary>
    /// Gives the story object this controller and the mission, enables it, and sets protect mode
    /// from its enemy type. Only then does it become the current story, which isOver and the
    /// SendMessage relays depend on.
    /// </summary>
    private void startStory(SFSM_Sniper_Zombie sm,StaticMissionContent.Mission mission)
    {
        sm.storyController = this;
        sm.mission = mission;
        sm.enabled = true;

        //切换显示为Protect模式
        if (sm.storyEnemyType == SFSM_Sniper_Zombie.StoryEnemyType.Protect)
        {
            isProtectMode = true;
        }
        else
        {
            isProtectMode = false;
        }
        
        snipUIManager.setStoryType(sm.storyType,sm.storyEnemyType);
        currentStoryName = mission.story;
        currentStoryGameObject = sm.gameObject;
    }

    void Update()
    {
    }
}
