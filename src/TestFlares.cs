/*
 * Makes the attached lens flare pulse: each frame brightness moves by speed per second, turning
 * downward once above max and upward once below min, so it swings between about 0.3 and 0.8 by
 * default.
 */
using UnityEngine;

public class TestFlares : MonoBehaviour
{
    public float max = 0.8f;
    public float min = 0.3f;
    public float speed = 1;
    public float currentSpeed;
    public LensFlare lensFlare;
	// Use this for initialization
	void Start () {
	    lensFlare = GetComponent<LensFlare>();
        currentSpeed = speed;
	}
	
	// Update is called once per frame
	void Update () {
        if (lensFlare.brightness > max)
        {
            currentSpeed = -speed;
        }
        if (lensFlare.brightness < min)
        {
            currentSpeed = speed;
        }
        lensFlare.brightness += currentSpeed * Time.deltaTime;
	}
}
