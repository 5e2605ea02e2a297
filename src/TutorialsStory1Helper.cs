using UnityEngine;

/// <summary>
/// Story tutorial opener that sets the player's hit points to 20 at start.
/// </summary>
public class TutorialsStory1Helper : MonoBehaviour {
    // Use this for initialization
	void Start ()
	{
	    var player =  GameObject.Find("!!!FPS Player Main/FPS Player").GetComponent<FPSPlayer>();
	    player.hitPoints =20;
        player.updateHitPoint();
    }

    // Update is called once per frame
    void Update () {
	
	}
}
