/*
 * Sets the attached particle system's playback speed back to normal on Awake.
 */
using UnityEngine;

public class ParticleSpeed : MonoBehaviour
{
	void Awake ()
	{
		ParticleSystem particle = GetComponent<ParticleSystem>();
		particle.playbackSpeed = 1.0f;
	}    
}
