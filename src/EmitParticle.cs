/*
 * Caches this object's ParticleEmitter on Awake; its enable and disable handlers are empty.
 */
using UnityEngine;

public class EmitParticle : MonoBehaviour
{
    private ParticleEmitter emitter;

    private void Awake()
    {
        this.emitter = base.GetComponent<ParticleEmitter>();
    }

    private void OnDisable()
    {
    }

    private void OnEnable()
    {
    }
}
