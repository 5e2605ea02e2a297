using UnityEngine;

/// <summary>
/// Runs in the editor too, so ticking testT rotates the object without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class test : MonoBehaviour
{
    public bool testT;
    public float rate;
    public Vector3 delta;
	// Use this for initialization
	void Start ()
	{
	    // Only valid in play mode; the class runs in edit mode too.
	    if (Application.isPlaying)
	    {
	        DontDestroyOnLoad(this.gameObject);
	    }
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (testT)
        {
            transform.rotation = Quaternion.Lerp(Quaternion.identity, Quaternion.Euler(0, 0, 90), rate);
        }
	}
}
