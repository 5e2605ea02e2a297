/*
 * Dialog that offers to restart the current level as a revive, paid either from the player's
 * summoner stock or with 10 gems. OpenDialog picks which offer to show from the summoner count.
 * Both paying paths pop this dialog through UITopMenu, count an achievement, set the revive flag
 * and the next scene name, unload resources, report an event and load the "Empty" scene. Cancel
 * pops the dialog and moves the in-game UI to its game-over state.
 */
using UnityEngine;

public class UIUseSummoner : MonoBehaviour
{
	public UILabel LevelInfo;

	public GameObject UiContainer1;
	public UILabel Container1LabelInfo;
	public GameObject UiContainer2;
	public UILabel showPriceLable;

	public UIUseSummoner()
	{
	}

	public void ClickBuyUse()
	{
        // A negative result from UseCoinsTwo(10) is treated as a shortfall: -6 asks the buy dialog
        // for type 1 with an amount of 6, and the dialog stays open.
        int lessGems = PlayerDataManager.UseCoinsTwo(10);
        if (lessGems < 0)
        {
            SingletonUnity<UITopMenu>.Instance.OpenBuyCoinDialog(1, -lessGems);
            SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
        }
        else
        {
            // Success path: pop this dialog off UITopMenu's stack before the scene change starts.
            SingletonUnity<UITopMenu>.Instance.CloseDialog();
            Singleton<AchievementManager>.Instance.AddAchievementSummoner();

            LevelData curLevelData = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData;
            string scenceName = curLevelData.ScenceName;
            // Flags the restart as a revive; the level's scene name is kept in NextSceneName while the scene
            // loads.
            PlayerDataManager.SetUseAgain(true);
            SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName = scenceName;
            SingletonDontDestoryUnity<GameManger>.Instance.UnloadResources();
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_GAMEIN, GameManger.PARAM_BUYSUMMONER, curLevelData.LevelName);
            // The level is not loaded directly; the "Empty" scene loads first, with the target
            // kept in NextSceneName set above.
            Application.LoadLevel("Empty");
        }
	}

	public void ClickCancel()
	{
	    SingletonUnity<UITopMenu>.Instance.CloseDialog();
	    SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameOverState);
	}

	public void ClickUse()
	{
		// Same restart sequence as the success branch of ClickBuyUse, but paid through
		// PlayerDataManager.UseSummoner instead of gems, and reported with PARAM_USESUMMONER.
		SingletonUnity<UITopMenu>.Instance.CloseDialog();
		
		PlayerDataManager.UseSummoner();
		Singleton<AchievementManager>.Instance.AddAchievementSummoner();

        LevelData curLevelData =   SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData;
		string scenceName = curLevelData.ScenceName;
		PlayerDataManager.SetUseAgain(true);
		SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName = scenceName;
		SingletonDontDestoryUnity<GameManger>.Instance.UnloadResources();
		SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_GAMEIN, GameManger.PARAM_USESUMMONER, curLevelData.LevelName);
		Application.LoadLevel("Empty");
	}

    public void CloseDialog()
    {
		// Only deactivates the object, so OpenDialog can reuse it later.
		NGUITools.SetActive(this.gameObject, false);
    }

	public void OpenDialog()
    {
		NGUITools.SetActive(this.gameObject, true);
		// Shows exactly one container: stock count when summoners remain, the gem price otherwise.
		if(PlayerDataManager.GetSummoner() > 0)
		{
			// With 3 summoners the label reads "x 3" followed by the localized "Left" text.
			Container1LabelInfo.text="x "+PlayerDataManager.GetSummoner()+LocalizationText.GetLocalizeTextByKey("Left");
			NGUITools.SetActive(UiContainer1, true);
			NGUITools.SetActive(UiContainer2, false);
		}else
		{
			NGUITools.SetActive(UiContainer1, false);
			NGUITools.SetActive(UiContainer2, true);
		}
		ShowInfo();
    }

	private void ShowInfo()
	{
		LevelManager levelManager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
		LevelInfo.text = StringUtil.GetPlayingObjectInfoStr(levelManager);
		// The price shown is the same fixed 10 that ClickBuyUse charges.
		showPriceLable.text=10+"";
	}
}
