/*
 * Replays particle systems at random intervals. On devices below NeedLevel, Start hides the whole
 * object tree. Otherwise it collects the systems, all children when IsNeedChild is set or else
 * only its own, and schedules PlayParticle after startTime. PlayParticle plays every system with
 * its children and schedules itself again, so the loop runs until OnDisable cancels it; OnEnable
 * restarts it only once Start has filled particleSystems.
 */
using System;
using UnityEngine;

public class ClockParticle : MonoBehaviour
{
	public float startTime = 0;
	public float minTimePeriod = 15;
	public float maxTimePeriod = 20;
    public PerformanceManager.PerformanceLevel NeedLevel = PerformanceManager.PerformanceLevel.Medium;
    public bool IsNeedChild = false;
    private ParticleSystem[] particleSystems;
    void OnDisable()
    {
        // Stops the pending self-rescheduled Invoke, so the loop ends while the object is
        // disabled; OnEnable starts it again once Start has run.
        CancelInvoke();
    }

    void OnEnable()
    {
        if (particleSystems != null)
        {
            Invoke("PlayParticle", startTime);
        }
    }

    private void PlayParticle()
    {
        if (particleSystems != null)
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                particleSystems[i].Play(true);
            }
        }
        // The float Range may return either bound, so with the defaults the next play comes 15 to
        // 20 seconds later.
        float timePeriod = UnityEngine.Random.Range(this.minTimePeriod, this.maxTimePeriod);
        Invoke("PlayParticle", timePeriod);
    }

    void Start()
    {
        if (NeedLevel > Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel())
        {
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            if (IsNeedChild)
            {
                particleSystems = GetComponentsInChildren<ParticleSystem>();
            }
            else
            {
                particleSystems = new ParticleSystem[] { GetComponent<ParticleSystem>() };
            }
            Invoke("PlayParticle", startTime);
        }


    }
}
