using UnityEngine;

/// <summary>
/// Back navigation for the top menu; the UI refresh is empty.
/// </summary>
public class TopMenuController : MonoBehaviour {

	private PlayerConfiguration playerConfiguration;

	public void OnBack()
	{
		Debug.Log("TopMenuController OnBack");
        LevelController.GetInstance().backLastLevel();
    }
	// Use this for initialization
	void Start()
	{
		playerConfiguration = GameZomSetting.GetInstance().playerConfiguration;
		updateUIContent ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void updateUIContent()
    {
    }
}
