/*
 * Configurable tutorial step: on Start it shows a text chosen by tab and makes itself the UI
 * controller's event object. It then finishes on either a mask release or a trigger click,
 * depending on isMaskEvent.
 */
using UnityEngine;

public class TutorialsStateUniversallyController : TutorialsBase
{
    public int tab;
    public int endless;
    public int state;
    void Start()
    {
        // tab 1 uses key p plus endless; otherwise the key is m plus state+1, so state 4 shows m5.
        if (tab == 1)
        {
            this.controller.ShowMMAndWord(GameZomSetting.GetInstance().wordManager.GetWord("p"+endless));
        }
        else
        {
            this.controller.ShowMMAndWord(GameZomSetting.GetInstance().wordManager.GetWord("m" + (state + 1)));
        }

        this.controller.eventObject = gameObject;
    }

    public bool isMaskEvent;
    public string eventObjectName;
    public string eventFuncName;
    public bool shouldLoadNextState;
    public float loadNextStateDelay;
    public void OnMaskRelease()
    {
        // Finishing order: mark the state over, optionally message a named object, optionally
        // queue state+1 after loadNextStateDelay plus 0.2 s, fade the mask, disable so repeat
        // calls are ignored, and destroy after 0.4 s. OnTriggerClick does the same for steps with
        // isMaskEvent off.
        if (isMaskEvent && this.enabled )
        {
            playerTutorialsController.OnStateOver(state);
            if (eventObjectName != null && eventObjectName.Length>0  && eventFuncName != null&& eventFuncName.Length>0)
            {
                GameObject.Find(eventObjectName).SendMessage(eventFuncName);
            }
            if (shouldLoadNextState)
            {
                playerTutorialsController.loadTutorialsState(state + 1, loadNextStateDelay + 0.2f);
            }
            controller.ShowMaskDisappear();
            this.enabled = false;
            Destroy(gameObject, 0.4f);
        }
    }
    public void OnTriggerClick()
    {
        if (!isMaskEvent && this.enabled)
        {
            playerTutorialsController.OnStateOver(state);
            if (eventObjectName != null && eventObjectName.Length > 0 && eventFuncName != null && eventFuncName.Length > 0)
            {
                GameObject.Find(eventObjectName).SendMessage(eventFuncName);
            }
            if (shouldLoadNextState)
            {
                playerTutorialsController.loadTutorialsState(state + 1, loadNextStateDelay + 0.2f);
            }
            controller.ShowMaskDisappear();
            this.enabled = false;
            Destroy(gameObject, 0.4f);
        }
    }

    void Update ()
    {
        
    }
}
