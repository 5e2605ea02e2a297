/*
 * Seven-day login bonus dialog. InitDialog marks past days and highlights the current day's
 * reward. The first ClickOK claims it, and the second closes the dialog.
 */
using UnityEngine;

public class UISevenDayBouns : MonoBehaviour {

	public UISprite[] GetSprites;
	public UISprite[] GetSpriteIcons;
	public UILabel[] TodayLabels;

	public UISprite currentGetSpriteIcon;
	public UILabel currentGetInfoLabel;

	public float WaitTime = 0.5f;
	
	public UILabel buttonLabelInfo;
	public UILabel claimLabel;
	private int currentState = 0;
	private int currentIndex = 0;
	private Color todayColor = new Color (0.17f, 0.5f, 0.0f);
	/// <summary>
	/// Indexed by day 0–6. The rewards and the icon names must stay parallel with the cases in
	/// AddSevenReward.
	/// </summary>
	private int[] rewards = {400,2,2,750,850,2,3};
	private string[] currentGetSpriteIconNames = {"icon_money","icon_coolant","icon_boom","icon_money","icon_money","icon_noname","icon_gem"};
	
	public void AddSevenReward(int index)
	{
		switch (index) {
		case 0:
			PlayerDataManager.AddCoinsOne(rewards[0]);
			break;
		case 1:
			PlayerDataManager.AddBattery(rewards[1]);
			break;
		case 2:
			PlayerDataManager.AddDrink(rewards[2]);
			break;
		case 3:
			PlayerDataManager.AddCoinsOne(rewards[3]);
			break;
		case 4:
			PlayerDataManager.AddCoinsOne(rewards[4]);
			break;
		case 5:
			PlayerDataManager.AddSummoner(rewards[5]);
			break;
		case 6:
			PlayerDataManager.AddConisTwo(rewards[6]);
			break;
		}
	}
	
	
	/// <summary>
	/// State 0 means unclaimed. The first press marks the day claimed, saves, grants the reward and
	/// switches to state 1. The next press destroys the dialog and removes dialog 5 from the
	/// manager.
	/// </summary>
	public void ClickOK()
	{
		if(currentState==0)
		{
			buttonLabelInfo.text = LocalizationText.GetLocalizeTextByKey("BtnClose");
			claimLabel.enabled=true;
		   ShowClaimed (currentIndex);
			currentState=1;
		   PlayerDataManager.SaveSevenDayReward();
			AddSevenReward(currentIndex);
		}
		else
		{
			Destroy(this.gameObject);
			MenuUIManager.Instance.RemoveDialog(5);
		}
	}
	
	public void InitDialog(int state)
	{
		currentState=0;
		// A negative state opens the dialog already claimed. The day comes from GetBounsCount and
		// is marked taken.
		if (state<0) 
		{
			currentState=1;
			state = PlayerDataManager.GetBounsCount();
			buttonLabelInfo.text = LocalizationText.GetLocalizeTextByKey("BtnClose");
			claimLabel.enabled=true;
		} 
		else 
		{
			buttonLabelInfo.text = LocalizationText.GetLocalizeTextByKey("BtnClaimNow");
			claimLabel.enabled=false;
		}
		// Clamping keeps the index within 0–6 for the seven-entry arrays. Every array here needs
		// at least 7 elements.
		currentIndex = Mathf.Clamp (state, 0, 6);
		for (int i=0; i<7; i++) {
			if(i<currentIndex)
			{
				GetSprites[i].enabled=true;
				GetSpriteIcons[i].alpha=0.35f;
			}
			else
			{
				GetSprites[i].enabled=false;
			}
		}
		SetGetShow (currentIndex);
		if (currentState==1) {
			GetSprites[currentIndex].enabled=true;
			GetSpriteIcons[currentIndex].alpha=0.35f;
		}
	}
	
	public void SetGetShow(int index)
	{
		TodayLabels [index].text = LocalizationText.GetLocalizeTextByKey("Today");
		TodayLabels [index].color=todayColor;
		currentGetInfoLabel.text = "x" + rewards [index];
		currentGetSpriteIcon.spriteName = currentGetSpriteIconNames [index];
		
		UISpriteData spriteData = currentGetSpriteIcon.GetAtlasSprite ();
		// Width is scaled relative to a 1280x720 layout; height is not. A 1920x1080 screen gives
		// 720/1080*1920 = 1280, so the scale is 1.
		float scaledScreenWidth = 720.0f / Screen.height * Screen.width;
		float scale = scaledScreenWidth / 1280.0f;
		int width = Mathf.CeilToInt(spriteData.width * scale);
		int height = Mathf.CeilToInt (spriteData.height);
		currentGetSpriteIcon.width = width;
		currentGetSpriteIcon.height = height;
	}

	void Start () {
	}
	
	void Update () {
	
	}
	
	
	void ShowClaimed (int i)
	{
		GetSprites[i].enabled=true;
		GetSprites[i].gameObject.GetComponent<Animation>().Play();
	}
}
