/*
 * An AI trigger that fires once the time set in Init has strictly passed. The jitter is the
 * difference of two random values scaled by plusOrMinusDuration, so duration 1 with 0.5 expires
 * after between 0.5 and 1.5 seconds.
 */
using UnityEngine;

public class TimerTrigger : BaseTrigger
{
    public float duration = 1;
    public float plusOrMinusDuration;
    private float timerExpiration;

    protected override void Init()
    {
        ResetTimer(Time.time, duration + (Random.value * plusOrMinusDuration - Random.value * plusOrMinusDuration));
    }

    protected override bool Evaluate(AIBehaviors fsm)
    {
        return DidTimeExpire(Time.time);
    }

    public void ResetTimer(float currentTime, float duration)
    {
        timerExpiration = currentTime + duration;
    }

    public bool DidTimeExpire(float currentTime)
    {
        return currentTime > timerExpiration;
    }
}
