/*
 * Tutorial step 25: clicking the region completes it only once the player's sensitivity is above
 * 0.4. It then sets sensitivity to 0.5, queues step 26 after 0.35 s, fades the mask and destroys
 * itself.
 */
using UnityEngine;

public class Tutorials_25_Controller : TutorialsBase
{
    public SnipUIPauseManager pauseManager;
    // Use this for initialization
    void Start()
    {
        controller.eventObject = gameObject;
        controller.ShowMMAndWord(GameZomSetting.GetInstance().wordManager.GetWord("m26"));
    }

	 // Update is called once per frame
    void Update ()
    {
	    
	}
    public void OnRegionClick()
    {
        Debug.Log("OnRegionClick");
        if (enabled && GameZomSetting.GetInstance().playerConfiguration.sensitivity > 0.4f)
        {
            playerTutorialsController.OnStateOver(25);
            playerTutorialsController.loadTutorialsState(26, 0.35f);
            controller.ShowMaskDisappear();
            enabled = false;
            GameZomSetting.GetInstance().playerConfiguration.sensitivity = 0.5f;
            Destroy(gameObject, 0.4f);
        }
    }
}
