/*
 * Exit confirmation: Yes saves player data and quits, No or the Escape key closes it as dialog 6,
 * and More Games closes it and opens the more-games page. Start reads IsFulScreenSmallReady once;
 * while that was true, or after CloseScreen, Escape is ignored.
 */
using UnityEngine;

public class UICloseDialog : MonoBehaviour {

    bool isISACReady;
    float transitionTime = 0f;
    int transitionType = -1;

    public void ClickMoreGame()
    {
        // Destroy takes effect at the end of the frame, so the calls after it still run.
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFullScreenExit();
        Destroy(this.gameObject);
        SingletonUnity<MenuUIManager>.Instance.RemoveDialog(6);
        SingletonDontDestoryUnity<GameManger>.Instance.DirectToMoreGame();
    }

    public void ClickNo()
    {
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFullScreenExit();
        Destroy(this.gameObject);
        SingletonUnity<MenuUIManager>.Instance.RemoveDialog(6);
    }

    public void ClickYes()
    {
        PlayerDataManager.Save();
        Application.Quit();
    }

    public void CloseScreen()
    {
        transitionType = 0;   
    }

    void ShowExitScreen()
    {
        isISACReady = SingletonDontDestoryUnity<GameManger>.Instance.IsFulScreenSmallReady();
        transitionType = -1;
        transitionTime = 0f;
    }

    // Use this for initialization
    void Start () {
        gameObject.name = "UICloseDialog";
        ShowExitScreen();
	}
	
	// Update is called once per frame
    
	void Update () {
        if (transitionType == 0)
        {
            return;
        }
        if (isISACReady)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickNo();
        }
	}
}
