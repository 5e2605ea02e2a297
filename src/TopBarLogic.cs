/*
 * Top bar shared by menu scenes. Its buttons send the player to the bank, equipment or weapon
 * scenes through LevelController and show the loading panel, Escape goes back a level, and the
 * experience bar is refreshed after gold changes.
 */
using UnityEngine;

public class TopBarLogic : MonoBehaviour
{
	void Start ()
	{
		updateUserInfo ();
 	}
	public GameObject panelLoading;
	public GameObject panelSetting;
    public GameObject panelHint;
    public TopBarExperienceBar topBarExperienceBar;

    public bool isTop;

    public Transform backBtn;

    public void showLoading()
	{
		panelLoading.SetActive(true);
	}

	void OnDestroy()
	{
	}

    public bool goBack = true;
	void Update () 
	{
		// Escape only goes back when there is a previous level, the tutorials are over and goBack
		// is set.
		if(Input.GetKeyUp(KeyCode.Escape)&& canGoBack() && GameZomSetting.GetInstance().isTutorialsOver && goBack)
		{
			OnBack();
		}

    }

    public void updateUserInfo()
    {
        topBarExperienceBar.updateData();
    }

    private void GetFreeCoin(int gold)
    {
        GameZomSetting.GetInstance().addGold(gold);
        updateUserInfo();
        GameZomSetting.GetInstance().save();
    }

    public bool canGoBack(){
        return LevelController.GetInstance().hasLastLevel();
    }

    public void OnPushToBank()
	{
		GameZomSetting.GetInstance().bankSource = GameZomSetting.BANK_SOURCE.TOPBAR;
		LevelController.GetInstance().transmitObject = "bank";
		LevelController.GetInstance().loadLevelAsync ("shop");
		showLoading ();
	}


	public void OnPushToEquip()
	{
		GameZomSetting.GetInstance().bankSource = GameZomSetting.BANK_SOURCE.TOPBAR;
		LevelController.GetInstance().loadLevelAsync ("Equip");
		showLoading ();
	}

	public void OnPushToWeapon()
	{
		GameZomSetting.GetInstance().bankSource = GameZomSetting.BANK_SOURCE.TOPBAR;
		LevelController.GetInstance().loadLevelAsync ("weapon");
		showLoading ();
	}

	/// <summary>
	/// The loading panel is shown before going back, as with the scene buttons.
	/// </summary>
	public void OnBack()
	{
            panelLoading.SetActive(true);
		    LevelController.GetInstance().backLastLevel();
	}

	public void OpenGiftDialog()
	{
        
    }

	/// <summary>
	/// Grants 100 cash and 5 gold in one purchase, then refreshes the bar.
	/// </summary>
	private void FreeGoldListener()
	{
		Resource resource = new Resource ();
		resource.cash = 100;
		resource.gold = 5;
        GameZomSetting.GetInstance().purchaseSingleResource(resource);
		updateUserInfo ();
    }

    /// <summary>
    /// The panel is parented under the top bar with unit scale and placed at local z -160;
    /// ShowPanelHint does the same for the hint panel. Each call creates another copy.
    /// </summary>
    public void ShowPanelSetting()
    {
        GameObject panel = GameObject.Instantiate(panelSetting);
        panel.transform.parent = this.transform;
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition=new Vector3(0,0,-160);
    }

    public void ShowPanelHint()
    {
        GameObject panel = GameObject.Instantiate(panelHint);
        panel.transform.parent = this.transform;
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = new Vector3(0, 0, -160);
    }

    /// <summary>
    /// Delegates to the player configuration's level rate, which TopBarExperienceBar uses for its
    /// width.
    /// </summary>
    public float GetExperienceRate()
    {
        return GameZomSetting.GetInstance().playerConfiguration.GetLevelRate();
    }
}
