using UnityEngine;

/// <summary>
/// Ticking test resets the saved game settings once, then clears itself.
/// </summary>
public class TestMission : MonoBehaviour {
    public bool test;
    public int index;
    void Start ()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (test)
        {
            GameZomSetting.GetInstance().reset();
            test=false;
        }
    }
}
