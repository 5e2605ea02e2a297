/*
 * Moves a pooled bullet in a straight line at speed and returns it to the
 * "WeaponFire/InstantBullet" pool when its lifetime ends or it has covered the length of the
 * offset. Init must be called each time it is taken from the pool.
 */
using UnityEngine;

[AddComponentMenu("Snow/Motion Explosion")]
public class MotionBullet : MonoBehaviour
{
	public float speed = 10f;

	public float lifeTime = 1f;

	public float dist = 10000f;

	private float deathTime;

	private Vector3 direction;

	private Vector3 flatCameraDirection = Vector3.zero;

	public MotionBullet()
	{
	}

	public void Init(Vector3 offset)
	{
		this.deathTime = Time.time + this.lifeTime;
		this.dist = offset.magnitude;
		this.direction = offset.normalized;
		this.flatCameraDirection = SingletonUnity<PlayerCamera>.Instance.Forward;
		this.flatCameraDirection.y = 0f;
	}

	private void Start()
	{
	}

	private void Update()
	{
		base.transform.position = base.transform.position + this.direction * this.speed * Time.deltaTime;
		// Example: offset length 20 at speed 10 runs out after 2 seconds, but the default lifeTime
		// of 1 second ends it first.
		this.dist -= this.speed * Time.deltaTime;
		if (Time.time > this.deathTime || this.dist < 0f)
		{
			SingletonUnity<PoolManager>.Instance.DeactiveGameObject("WeaponFire/InstantBullet", base.gameObject);
		}
	}
}
