/*
 * Base component for a timed scene event: activeSZEvent clears isDone and starts waitForEvent,
 * which calls the overridable OnEventStart after startTime seconds and OnEventEnd once endTime is
 * reached.
 */
using UnityEngine;
using System.Collections;

public class SZEvent : MonoBehaviour {

	public int _fkInstanceID;

	public float startTime;

	public float endTime;

    public StaticMissionContent.Mission mission;

    public bool isDone;

	public virtual void activeSZEvent(){
        isDone = false;
		StartCoroutine (waitForEvent ());
	}

    public class Data
    {

    }

	protected void OnDrawGizmos(){
		Gizmos.DrawIcon (transform.position, "downArrow.png");
	}
	public System.Action<SZEvent> OnEventDone;

	protected virtual void OnEventEnd(){
	}
	protected virtual void OnEventStart(){
	}

    protected virtual void Start()
    {
    }

	protected void Update () {

	}

	protected System.Collections.IEnumerator waitForEvent(){
		// A negative startTime runs neither hook; startTime 2 and endTime 5 start at 2 s and end 3
		// s later.
		if (startTime < 0)
			yield break;
		yield return new WaitForSeconds (startTime);
		OnEventStart ();
		if (startTime > endTime && endTime > 0) {
			Debug.Log("startTime>endTime");
		}
		yield return new WaitForSeconds (endTime - startTime);
		OnEventEnd ();
	}

}
