using UnityEngine;

/// <summary>
/// Holds click callbacks for other scripts to assign.
/// </summary>
public class UIClickGet : MonoBehaviour {

    public System.Action<GameObject> ClickBuy;
    public System.Action<GameObject> ClickShow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
