/*
 * Drives one row of the achievement list: InitItem stores the data and the owning
 * UIAchievementState, then UpdateItem fills the texts, progress bar, reward icon and three grade
 * stars from the data and the state AchievementManager reports. ClickClaim, from the claim button,
 * plays the manager's effect at the next star, takes the reward amount from AchievementManager,
 * refreshes the row and credits PlayerDataManager according to the reward type. InitItem must run
 * before ClickClaim, and again after the object is disabled, since OnDisable clears the manager.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour
{

    /// <summary>
    /// Needs at least three entries, since UpdateRewardIcon always sets stars 0 to 2.
    /// </summary>
    public UISprite[] gradeSprite;
    public UISprite progressSprite;
    public UILabel progressLabel;
    public UILabel rewardValueLabel;
    public UISprite rewardIconSprite;
    public UILabel targetLabel;
    public UILabel achievementName;

    public UILabel rewardGetInfoLabel;
    public UILabel achievementFinishLabel1;
    public UILabel achievementFinishLabel2;

    public GameObject UIGetButton;
    public GameObject rewardObject;

    private float currentFillTarget;

    private UIAchievementState manager;

    private AchievementManager.AchievementState state;

    private AchievementData data;

    private float currentFill;

    //当按下按钮时候
    public void ClickClaim()
    {
        // The effect starts at the star for grade getGrade + 1; when PlayGetEffect returns false
        // nothing is claimed or credited.
        if (manager.PlayGetEffect(base.transform, gradeSprite[data.getGrade + 1].transform.localPosition))
        {
            int reward = Singleton<AchievementManager>.Instance.GetAchievementReward(data);
            // Refreshes the row right after the manager hands out the reward, so the state and
            // stars reflect the claim.
            UpdateItem(data);

            // Each reward type goes to its own PlayerDataManager counter; DIAMOND credits
            // AddConisTwo.
            switch (data.rewardType)
            {
                case AchievementData.RewardType.MONEY:
                    PlayerDataManager.AddCoinsOne(reward);
                    break;
                case AchievementData.RewardType.DIAMOND:
                    PlayerDataManager.AddConisTwo(reward);
                    break;
                case AchievementData.RewardType.DRINK:
                    PlayerDataManager.AddDrink(reward);
                    break;
                case AchievementData.RewardType.SUMMONER:
                    PlayerDataManager.AddSummoner(reward);
                    break;
                case AchievementData.RewardType.BATTERY:
                    PlayerDataManager.AddBattery(reward);
                    break;
            }

            manager.UpdateGetList(0.6f);
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.CLAIM_INFO);
        }
    }

    //初始化条目，并赋值 
    public void InitItem(AchievementData achievementData, UIAchievementState achievementState)
    {
        manager = achievementState;
        this.data = achievementData;
        currentFill = 0f;
        UpdateItem(achievementData);
    }

    public void InitReward(AchievementData data)
    {
        // Stays empty if rewardType matches no case.
        string spriteName = string.Empty;
        switch (data.rewardType)
        {
            case AchievementData.RewardType.MONEY:
                //奖励为金币
                spriteName = "icon_money";
                break;
            case AchievementData.RewardType.DIAMOND:
                spriteName = "icon_gem";
                //奖励为钻石
                break;
            case AchievementData.RewardType.DRINK:
                // The drink count holds the stun grenades (PackageInfoItem, UIGameInBuy).
                spriteName = "icon_boom";
                break;
            case AchievementData.RewardType.SUMMONER:
                //奖励为召唤神符
                spriteName = "icon_noname";
                break;
            case AchievementData.RewardType.BATTERY:
                // The battery count holds the coolant.
                spriteName = "icon_coolant";
                break;
        }
        rewardIconSprite.spriteName = spriteName;
        rewardValueLabel.text = "x" + Singleton<AchievementManager>.Instance.GetReward(data);
    }

    private void OnDisable()
    {
        manager = null;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// 当Item被初始化 或者 改变数值时 做的事情 刷新Item数值
    /// </summary>
    /// <param name="data"></param>
    private void UpdateItem(AchievementData data)
    {
        //文本内容的变化
        achievementName.text = data.title;
        achievementName.gameObject.SetActive(false);
        targetLabel.text = data.Description;
        progressLabel.text = data.count.ToString();
        //进度条长度确认
        currentFillTarget = Mathf.Clamp01((float)data.count / data.gradeThirdValue);

        progressSprite.fillAmount = currentFillTarget;

        state = Singleton<AchievementManager>.Instance.GetAchievementState(data);

        // WAIT_GET shows the claim button and lights the next star; IN_PROGRESS hides the button
        // and shows the RewardGetInfo text; any other state hides the reward and button and shows
        // the finished texts.
        if (state == AchievementManager.AchievementState.WAIT_GET)
        {
            InitReward(data);
            rewardGetInfoLabel.text = string.Empty;
            UIGetButton.SetActiveRecursively(true);

            achievementFinishLabel1.text = string.Empty;
            achievementFinishLabel2.text = string.Empty;

            UpdateRewardIcon(data, true);

        }
        else if (state == AchievementManager.AchievementState.IN_PROGRESS)
        {
            InitReward(data);
            UIGetButton.SetActiveRecursively(false);
            rewardGetInfoLabel.text = LocalizationText.GetLocalizeTextByKey("RewardGetInfo");

            achievementFinishLabel1.text = string.Empty;
            achievementFinishLabel2.text = string.Empty;

            UpdateRewardIcon(data, false);
        }
        else
        {
            rewardGetInfoLabel.text = string.Empty;
            rewardObject.SetActiveRecursively(false);
            UIGetButton.SetActiveRecursively(false);

            achievementFinishLabel1.text = LocalizationText.GetLocalizeTextByKey("AchievementFinish");
            achievementFinishLabel2.text = LocalizationText.GetLocalizeTextByKey("AchievementComplete");

            UpdateRewardIcon(data, false);
        }
    }

    public void UpdateRewardIcon(AchievementData data, bool needAni)
    {
        // Stars below getGrade + 1 are yellow, the star at getGrade + 1 is yellow only when
        // needAni is set, the rest black: getGrade 0 with needAni true gives yellow, yellow,
        // black.
        for (int i = 0; i < 3; i++)
        {
            if (i < data.getGrade + 1)
            {
                gradeSprite[i].spriteName = "star_yellow";
            }
            else
            {
                if (i == data.getGrade + 1 && needAni)
                {
                    gradeSprite[i].spriteName = "star_yellow";
                }
                else
                {
                    gradeSprite[i].spriteName = "star_black";
                }
            }
        }
    }

}
