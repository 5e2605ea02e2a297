using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the tutorial on a stage, one step at a time: step N is the prefab "Tutorials/State<N>".
/// A tutorial mission ("Tutorials..." story) starts with step 1 unless the tutorials are over; they
/// are over, saved so and their layer hidden, once lastState is.
/// </summary>
public class PlayerTutorialsController : MonoBehaviour
{
    public TutorialsUIController controller;
    public int lastState;

    void Start()
    {
        if (LevelController.nextMission != null && LevelController.nextMission.story.StartsWith("Tutorials"))
        {
            loadTutorialsState(1, 0);
        }
    }

    public void OnStateOver(int state)
    {
        Debug.Log("Tutorials state over: " + state);
        if (state >= lastState)
        {
            GameZomSetting.GetInstance().isTutorialsOver = true;
            GameZomSetting.GetInstance().save();
            controller.ShowMaskDisappear();
        }
    }

    public void loadTutorialsState(int state, float delay)
    {
        if (!GameZomSetting.GetInstance().isTutorialsOver)
        {
            StartCoroutine(loadState(state, delay));
        }
    }

    private IEnumerator loadState(int state, float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject go = Instantiate(Resources.Load("Tutorials/State" + state)) as GameObject;
        go.transform.parent = transform;
        TutorialsBase step = go.GetComponent<TutorialsBase>();
        step.playerTutorialsController = this;
        step.controller = controller;
    }
}
