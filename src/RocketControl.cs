using UnityEngine;

/// <summary>
/// A fired rocket ("WeaponBullets/rocket"): flies from the muzzle to the target, then blows up
/// there (Messager.OnExplosion: EffectManager shows ExplosionEffect, whose Explosion hurts the
/// animals around) and goes back to the pool.
/// </summary>
public class RocketControl : MonoBehaviour
{
    public float speed = 60f;

    public string ExplosionEffect = "WeaponBullets/explosion";

    private Vector3 target;

    private bool flying;

    public void Init(Weapon weapon, Vector3 start, Vector3 targetPosition)
    {
        base.transform.parent = null;
        base.transform.position = start;
        this.target = targetPosition;
        if (targetPosition != start)
        {
            base.transform.forward = targetPosition - start;
        }
        this.flying = true;
    }

    private void Update()
    {
        if (!this.flying)
        {
            return;
        }
        Vector3 offset = this.target - base.transform.position;
        float step = this.speed * Time.deltaTime;
        if (offset.magnitude > step)
        {
            base.transform.position += offset.normalized * step;
            return;
        }
        this.flying = false;
        Messager.OnExplosion(this.target, this.ExplosionEffect);
        SingletonUnity<PoolManager>.Instance.DeactiveGameObject("WeaponBullets/rocket", base.gameObject);
    }
}
