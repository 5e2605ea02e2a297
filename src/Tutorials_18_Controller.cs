/*
 * Tutorial step 18: shows word m19, and after a mask release waits two seconds before marking the
 * step over, loading step 19 and removing itself.
 */
using UnityEngine;
using System.Collections;

public class Tutorials_18_Controller : TutorialsBase {
    // Use this for initialization
    void Start()
    {
        controller.ShowMMAndWord(GameZomSetting.GetInstance().wordManager.GetWord("m19"));
        controller.eventObject = gameObject;
    }

    private System.Collections.IEnumerator finishDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        playerTutorialsController.OnStateOver(18);
        playerTutorialsController.loadTutorialsState(19, 0.2f);
        controller.ShowMaskDisappear();
        this.enabled = false;
        Destroy(this.gameObject, 0.4f);
    }

    public void OnMaskRelease()
    {
        if (this.enabled)
        {
            StartCoroutine(finishDelay(2.0f));
            // Disabling stops further releases from starting more coroutines; the one already
            // started keeps running because disabling a component does not stop its coroutines.
            this.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
