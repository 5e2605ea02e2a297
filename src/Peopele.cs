using UnityEngine;

/// <summary>
/// Empty component that PeopleIdle uses as its owner type.
/// </summary>
public class Peopele : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
}
/// <summary>
/// Idle state of the Peopele state machine; it adds no behaviour of its own.
/// </summary>
public class PeopleIdle : FSMState<Peopele>
{
}
