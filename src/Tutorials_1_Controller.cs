/*
 * Tutorial step 1 shows two pages: the first mask release switches from word m1 to m2, and the
 * next marks state 1 over, loads state 2 with no delay and destroys this object.
 */
using UnityEngine;

public class Tutorials_1_Controller : TutorialsBase
{
    public int step;
    void Start()
    {
        this.controller.eventObject = this.gameObject;
        this.controller.ShowMMAndWord(GameZomSetting.GetInstance().wordManager.GetWord("m1"));
        step = 1;
    }

    public void OnMaskRelease()
    {
        if (step == 1)
        {
            controller.ShowMMAndWord(GameZomSetting.GetInstance().wordManager.GetWord("m2"));
            step++; 
        }
        else if(step>1)
        {
            playerTutorialsController.OnStateOver(1);
            playerTutorialsController.loadTutorialsState(2,0);
            Destroy(gameObject);
        }
    }

    void Update()
    {
    }
}
