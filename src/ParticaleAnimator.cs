using UnityEngine;

public class ParticaleAnimator : MonoBehaviour
{
	double mLastFrameTime;
	ParticleSystem particle;
	void Awake ()
	{
		particle = GetComponent<ParticleSystem>();
		// Gives a slow base speed; Update then drives the system itself with Simulate.
		particle.playbackSpeed = 0.1f;
	}
	// Use this for initialization
	void Start ()
	{
		mLastFrameTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Real time is used, so the effect keeps moving when Time.timeScale is 0 or low.
		var delta = Time.realtimeSinceStartup - (float)mLastFrameTime;
		// restart is false, so each frame advances the effect by this frame's delta.
		particle.Simulate(delta, true, false);
		mLastFrameTime = Time.realtimeSinceStartup;
	}
}
