/*
 * Plays the successful counter clip and spawns a pooled blood effect shortly after it starts. When
 * the clip stops, it hands control back to the player and the camera, then switches to state 3.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class NearWeaponSuccess : FSMState<NearWeapon>
{
	private float animationLength;

	private float bloodDelay;

	public NearWeaponSuccess(NearWeapon nearWeapon)
	{
		base.Owner = nearWeapon;
	}

	public override void Enter(int previousState)
	{
		// Each time the state is entered, the blood effect is timed to play 0.15 seconds later.
		this.bloodDelay = 0.15f;
		this.animationLength = base.Owner.GetComponent<Animation>()["SuccessfulCounter"].length;
		base.Owner.GetComponent<Animation>().Play("SuccessfulCounter");
	}

	public void PlayBloodFx()
	{
		// Shown only above the Lowest performance level. The pooled effect is returned after 1.5
		// seconds.
		if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() > PerformanceManager.PerformanceLevel.Lowest)
		{
			string poolName = "FX/AnimalBloodEffect";
			GameObject effect = SingletonUnity<PoolManager>.Instance.ActiveGameObject(poolName);
			if (effect != null)
			{
				effect.SetActiveRecursively(true);
				this.RecyleObject(1.5f, effect, poolName);
			}
		}
	}

	private void RecyleObject(float delay, GameObject target, string poolName)
	{
		SingletonUnity<PoolManager>.Instance.Destory(target, poolName, delay);
	}

	public override void Update()
	{
		// Once the clip has finished, the attack ends, the weapon is hidden, the camera returns to
		// play mode, and the state changes to 3.
		if (!base.Owner.GetComponent<Animation>().isPlaying)
		{
			SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.FinishAttackState();
			SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.ShowNearWeapon(false);
			SingletonUnity<PlayerCamera>.Instance.SetCameraState(PlayerCamera.State.Play);
			SetState(3);
		}
		this.bloodDelay -= Time.deltaTime;
		if (this.bloodDelay <= 0f)
		{
			this.PlayBloodFx();
			// Pushing the timer to float.MaxValue makes the effect play only once until Enter
			// resets it.
			this.bloodDelay = float.MaxValue;
		}
	}
}
