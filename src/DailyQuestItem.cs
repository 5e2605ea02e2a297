/*
 * Shows one daily quest row from a five-int mission record: quest type, target count, reward type,
 * reward amount and state, where 0 is unfinished, 1 ready to claim and 2 claimed. InitItem builds
 * the text with current progress read from DailyQuestManager, picks the reward icon and shows one
 * state object. ClickGetButton marks the row claimed in DailyQuestManager's saved state and then
 * grants the reward.
 */
using UnityEngine;

public class DailyQuestItem : MonoBehaviour
{

    public UILabel MissionDescription;
    public UISprite rewardIcon;
    public UILabel rewardNumLabel;
    public GameObject Unfinished;
    public GameObject Getted;
    public GameObject GetButton;

    private int[] missionData;
    private int index;
    /// <summary>
    /// Indexed by reward type in RewardType order, so money, gem, coolant and boom map to the first
    /// four names.
    /// </summary>
    private string[] rewardIconNames = new string[] { "icon_money", "icon_gem", "icon_coolant", "icon_boom", "icon_noname" };

    void Start()
    {

    }

    void Update()
    {

    }

    public void InitItem(int[] mission, int missionIndex)
    {
        missionData = mission;
        index = missionIndex;
        // The Chinese text is shown only when CurLanguage is Chinese. Every other language gets
        // English.
        if (LocalizationText.CurLanguage == LocalizationText.GameLanguage.Language_ZH)
        {
            this.MissionDescription.text = this.GetDescriptionZH(this.missionData[0], this.missionData[1]);
        }
        else
        {
            this.MissionDescription.text = this.GetDescription(this.missionData[0], this.missionData[1]);
        }
        this.rewardIcon.spriteName = this.rewardIconNames[this.missionData[2]];
        this.rewardNumLabel.text = "x " + this.missionData[3];
        // Each state switches on one object and the other two off; a state outside 0 to 2 hides
        // all three.
        this.Unfinished.SetActive(this.missionData[4] == 0);
        this.GetButton.SetActive(this.missionData[4] == 1);
        this.Getted.SetActive(this.missionData[4] == 2);



    }

    private string GetDescription(int type, int targetCount)
    {
        // Indexes 0 to 5 follow the first six DailyQuestType values, BrainShot through BodyShot,
        // so type 2 reads head.
        string[] bodyParts = new string[]
        {
            "brain",
            "heart",
            "head",
            "lung",
            "neck",
            "body"
        };
        string description = string.Empty;
        if (type < bodyParts.Length)
        {
            description = string.Concat(new object[]
            {
                "Kill ",
                targetCount,
                " animal with a ",
                bodyParts[type],
                " shot."
            });
        }
        else
        {
            // Types 6 to 9 have their own text; any other type leaves the description empty before
            // progress is appended.
            switch (type)
            {
                case 6:
                    description = "Kill " + targetCount + " flying animal.";
                    break;
                case 7:
                    description = "Complete once special mode.";
                    break;
                case 8:
                    description = "Complete once challenge mode.";
                    break;
                case 9:
                    description = "Use one boom in the game.";
                    break;
            }
        }
        // Appends progress inside an NGUI green colour tag: type 2 with target 5 and progress 3
        // gives "Kill 5 animal with a head shot. [00ff00](3/5)".
        description = string.Concat(new object[]
        {
            description,
            " [00ff00](",
            DailyQuestManager.GetProgress(type),
            "/",
            this.missionData[1],
            ")"
        });
        return description;
    }

    private string GetDescriptionZH(int type, int targetCount)
    {
        // Same index order as the list in GetDescription.
        string[] bodyParts = new string[]
        {
            "脑部",
            "心脏",
            "头部",
            "内脏",
            "颈部",
            "身体"
        };
        string description = string.Empty;
        if (type < bodyParts.Length)
        {
            description = string.Concat(new object[]
            {
                "射杀",
                targetCount,
                "个动物需命中",
                bodyParts[type],
                "。"
            });
        }
        else
        {
            switch (type)
            {
                case 6:
                    description = "射杀" + targetCount + "个飞禽。";
                    break;
                case 7:
                    description = "完成一次特殊模式。";
                    break;
                case 8:
                    description = "完成一次挑战模式。";
                    break;
                case 9:
                    description = "在游戏中使用一个手雷。";
                    break;
            }
        }
        // Same progress suffix as GetDescription.
        description = string.Concat(new object[]
        {
            description,
            " [00ff00](",
            DailyQuestManager.GetProgress(type),
            "/",
            this.missionData[1],
            ")"
        });
        return description;
    }


    public void ClickGetButton()
    {
        // The state is saved as 2 before the reward is granted, and InitItem shows the button only
        // for state 1, so it does not come back for this quest.
        this.GetButton.SetActive(false);
        this.Getted.SetActive(true);
        DailyQuestManager.ChangeMissionState(this.index, 2);
        DailyQuestManager.GetReward(this.missionData[2], this.missionData[3]);
    }
}
