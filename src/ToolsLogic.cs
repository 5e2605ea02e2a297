using UnityEngine;

/// <summary>
/// Returns to the previous level when its back button is pressed.
/// </summary>
public class ToolsLogic : MonoBehaviour
{

    public void OnBack()
    {
        LevelController.GetInstance().backLastLevel();
    }
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
