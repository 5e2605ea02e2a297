using UnityEngine;

/// <summary>
/// Input handlers for the tutorial 25 mask; both are empty.
/// </summary>
public class Tutorials_25_MaskHelper : MonoBehaviour {
    // Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}

    private void OnDrag(Vector2 delta)
    {

    }

    private void OnPress(bool pressed)
    {
    }
}
