/*
 * Tests the Interpolate helper on its own and a ParticaleAnimator added to a bare object after
 * start. The particle system's time must follow the game clock through a 0.5 s wait.
 */
using UnityEngine;
using Xunit;

// The small camera and effect helpers that no scene holds yet.
public class EffectTests
{
    [Fact]
    public void AnInterpolationReachesItsEndAndAParticleEffectRunsOn()
    {
        Interpolate fall = new Interpolate(InterpolateType.EASE_BETWEEN);
        fall.InterpTo(0.7f, 0.1f, 1f);
        fall.Update(0.6f);
        Assert.False(fall.isDone());
        fall.Update(0.6f);
        Assert.True(fall.isDone());

        GameRun.Start();
        GameObject effect = new GameObject("Effect");
        ParticleSystem particle = effect.AddComponent<ParticleSystem>();
        effect.AddComponent<ParticaleAnimator>();
        GameRun.Run("wait 0.5");
        Assert.InRange(particle.time, 0.4f, 0.5f);
    }
}
