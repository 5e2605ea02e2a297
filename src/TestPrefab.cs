using UnityEngine;

/// <summary>
/// Holds eleven inspector integers and has no behaviour.
/// </summary>
public class TestPrefab : MonoBehaviour {

    public int a1;
    public int a2;
    public int a3;
    public int a4;
    public int a5;
    public int a6;
    public int a7;
    public int a8;
    public int a9;
    public int a10;
    public int a11;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
