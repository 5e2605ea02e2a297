/*
 * OpenDialog shows the player's level and reward. It plays the animation and level-up sound after
 * 0.2 s, then asks UITopMenu to close the dialog after 2.5 s.
 */
using UnityEngine;

public class UIPlayerLevelUp : MonoBehaviour {
	
	public UILabel ShowInfo;
	public UILabel ShowRewardInfo;
	
	void Start () {
	
	}
	
	public void ClickoK()
	{
		UITopMenu.Instance.CloseDialog();
	}
	
	public void CloseDialog()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	
	public void OpenDialog()
	{
		NGUITools.SetActive(this.gameObject,true);
		ShowInfo.text = PlayerDataManager.GetPlayerLevel().ToString();
		ShowRewardInfo.text = "+" + PlayerDataManager.GetPlayerLevelupReward().ToString();
		Invoke("PlayEffect", 0.2f);
		Invoke("ClickoK", 2.5f);
	}

	public void PlayEffect()
	{
		GetComponent<Animation>().Play();
		AudioManager.Instance.PlaySound(AudioManager.LEVEL_UP);
	}
}
