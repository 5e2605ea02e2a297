/*
 * Spawns pooled visual effects and sounds in response to Messager events: blood on animal hits,
 * impacts on environment hits, weapon fire, rockets and explosions. Start subscribes five handlers
 * and then runs Init, and OnDestroy removes the same five. Each spawned object comes from
 * PoolManager by path and is handed back through RecyleObject after a delay. The hit and
 * weapon-fire handlers do nothing below PerformanceLevel.Low, while the rocket and explosion
 * handlers don't check it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : SingletonUnity<EffectManager>
{
    private GameObject currentFireEffect;
    /// <summary>
    /// Maps a collider tag to the pool path of its impact effect; tags missing here fall back to
    /// the ground impact in onEnvironmentHit.
    /// </summary>
    private Dictionary<string, string> impactEffects = new Dictionary<string, string>();
    private string[] groundTags = new string[] { "Untagged", "Water", "Stone", "Sand", "Grassland" };

    private void Init()
    {
        this.impactEffects.Add("Untagged", "Environment/groundImpact");
        this.impactEffects.Add("Water", "Environment/water_bullet_impact");
        // Effects are skipped entirely below PerformanceLevel.Low.
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() >= PerformanceManager.PerformanceLevel.Low)
        {
            // Puts one ground impact in the pool ahead of the first hit.
            SingletonUnity<PoolManager>.Instance.PreLoadGameObject(this.impactEffects["Untagged"], 1);
        }
    }

    public void onAnimalHit(Animal animal, List<Animal.HitResult> hitResults, bool fastPlayback)
    {
        if ((Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() >= PerformanceManager.PerformanceLevel.Low) && (hitResults != null))
        {
            int index = 0;
            Vector3 showBloodHitPoint = Animal.GetShowBloodHitPoint(hitResults);
            string path = "AnimalHitFx/Blood_FX";
            GameObject effect = SingletonUnity<PoolManager>.Instance.ActiveGameObject(path);
            if (effect != null)
            {
                effect.transform.position = showBloodHitPoint;
                // Points the effect's forward axis from the hit point toward the player camera.
                effect.transform.forward = SingletonUnity<PlayerCamera>.Instance.transform.position - showBloodHitPoint;
                effect.SetActiveRecursively(true);
                ParticleSystem[] particles = effect.GetComponentsInChildren<ParticleSystem>();
                // Both branches set the speed, so the result doesn't depend on what the pooled
                // object held before; at 6 the effect plays six times faster within the same
                // 0.7-second recycle delay.
                if (fastPlayback)
                {
                    for (index = 0; index < particles.Length;)
                    {
                        particles[index].playbackSpeed = 6f;
                        index++;
                    }
                }
                else
                {
                    for (index = 0; index < particles.Length;)
                    {
                        particles[index].playbackSpeed = 1f;
                        index++;
                    }
                }
                this.RecyleObject(0.7f, effect, path);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Each handler is removed with the same target it was added with in Start, so Messager
        // stops calling this object once it is destroyed.
        Messager.AnimalHit -= new Action<Animal, List<Animal.HitResult>, bool>(this.onAnimalHit);
        Messager.EnvironmentHit -= new Action<RaycastHit>(this.onEnvironmentHit);
        Messager.WeaponEffect -= new Action<Weapon, bool, Vector3>(this.OnWeaponEffect);
        Messager.StartRocket -= new Action<Weapon, Vector3>(this.OnStartRocket);
        Messager.Exploded -= new Action<Vector3, string>(this.OnExplosion);
    }

    public void onEnvironmentHit(RaycastHit hit)
    {
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() >= PerformanceManager.PerformanceLevel.Low)
        {
            string objectName = null;
            string tag = hit.collider.gameObject.tag;
            // A tag with no entry, such as Stone or Sand, uses the ground impact.
            if (!this.impactEffects.TryGetValue(tag, out objectName))
            {
                objectName = "Environment/groundImpact";
            }
            GameObject effect = SingletonUnity<PoolManager>.Instance.ActiveGameObject(objectName);
            if (effect != null)
            {
                effect.transform.position = hit.point + new Vector3(0f, 0.05f, 0f);
                effect.SetActiveRecursively(true);
                this.RecyleObject(0.7f, effect, objectName);
            }
        }
    }

    public void OnExplosion(Vector3 position, string effectName)
    {
        // Stops the rocket flight loop started in OnStartRocket, even when no explosion effect can
        // be spawned.
        SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.ROCKET_SHOT_LOOP);
        GameObject effect = SingletonUnity<PoolManager>.Instance.ActiveGameObject(effectName);
        if (effect != null)
        {
            effect.transform.position = position;
            effect.SetActiveRecursively(true);
            this.RecyleObject(2f, effect, effectName);
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.ROCKET_BLAST);
        }
        // Every listed animal is notified whether or not the effect spawned.
        this.SetFlee();
    }

    public void OnStartRocket(Weapon weapon, Vector3 target)
    {
        string objectName = "WeaponBullets/rocket";
        GameObject rocket = SingletonUnity<PoolManager>.Instance.ActiveGameObject(objectName);
        if (rocket != null)
        {
            // Parented to the weapon's BulletTransform with zero local offset and rotation, so the
            // rocket starts exactly there and with its orientation.
            rocket.transform.parent = weapon.BulletTransform;
            rocket.transform.localPosition = Vector3.zero;
            rocket.transform.localEulerAngles = Vector3.zero;
            rocket.SetActiveRecursively(true);
            // RocketControl gets the world start position and the target; the loop sound started
            // here is stopped in OnExplosion.
            rocket.GetComponent<RocketControl>().Init(weapon, weapon.BulletTransform.position, target);
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.ROCKET_SHOT_LOOP);
        }
    }

    public void OnWeaponEffect(Weapon weapon, bool stop, Vector3 target)
    {
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() >= PerformanceManager.PerformanceLevel.Low)
        {
            // The pool path comes from the weapon data's fire effect name, so each weapon uses its
            // own pool entry.
            string objectName = "WeaponFire/" + weapon.Data.weaponfireName;
            if (stop)
            {
                if (this.currentFireEffect != null)
                {
                    // Hidden at once; the recycle queued when it started returns it to the pool.
                    this.currentFireEffect.SetActiveRecursively(false);
                }
                this.currentFireEffect = null;
            }
            else if (!weapon.InScope || (weapon.CurrentSightType == SightType.NORMAL))
            {
                // Fire is shown only when the weapon is not scoped or its sight type is NORMAL.
                GameObject effect = SingletonUnity<PoolManager>.Instance.ActiveGameObject(objectName);
                if (effect != null)
                {
                    effect.transform.parent = weapon.BulletTransform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localEulerAngles = Vector3.zero;
                    effect.SetActiveRecursively(true);
                    // Only the latest effect is tracked, so a stop hides that one; earlier ones
                    // run out through their own recycle.
                    this.currentFireEffect = effect;
                    this.RecyleObject(0.7f, effect, objectName);
                }
            }
        }
    }

    /// <summary>
    /// Returns target to the pool under objectName after delay seconds through PoolManager.Destory.
    /// </summary>
    private void RecyleObject(float delay, GameObject target, string objectName)
    {
        SingletonUnity<PoolManager>.Instance.Destory(target, objectName, delay);
    }

    /// <summary>
    /// Sends DirectDetection to every animal currently listed.
    /// </summary>
    private void SetFlee()
    {
        List<Animal> list = ListedUnity<Animal>.List;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Notify(NotifierEvent.DirectDetection, null);
        }
    }

    private void Start()
    {
        Messager.AnimalHit += new Action<Animal, List<Animal.HitResult>, bool>(this.onAnimalHit);
        Messager.EnvironmentHit += new Action<RaycastHit>(this.onEnvironmentHit);
        Messager.WeaponEffect += new Action<Weapon, bool, Vector3>(this.OnWeaponEffect);
        Messager.StartRocket += new Action<Weapon, Vector3>(this.OnStartRocket);
        Messager.Exploded += new Action<Vector3, string>(this.OnExplosion);
        this.Init();
    }
}
