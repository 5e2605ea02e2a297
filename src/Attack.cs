/*
 * Drives an animal's close attack on the player as a state of the animal's state machine. Enter
 * locks movement, starts the attack clip, aims the camera at the animal's head and records the
 * animal's start pose. Update then raises the animal toward camera height and turns it to face the
 * camera until the clip reaches attackStartTime. After that it slows or freezes the clip so the
 * rest of the attack fills the level's hang time. AttackSucceed and AttackFailure are the two
 * outcomes: the animal takes a near kill, or the player dies and the level ends as lost.
 */
using UnityEngine;

public class Attack : FSMState<Animal>
{
	private float riseTimer;

	private float riseDuration;

	private Quaternion targetRotation = Quaternion.identity;

	private Quaternion startRotation = Quaternion.identity;

	private float riseHeight;

	/// <summary>
	/// 0 while rising, 1 while hanging, and 2 after AttackSucceed. Update has no case for 2, so it
	/// does nothing then.
	/// </summary>
	private int step;

	private Vector3 startPosition;

	public Attack(Animal animal)
	{
		base.Owner = animal;
	}

	public void AttackFailure()
	{
		Player player = SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer;
		player.NearWeapon.SetState(2);
		base.Owner.SetPlayAnimSpeed(1f);
		float clipLength = 3.5f;
		SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.IsDead = true;
		// The camera is parented to the head so it follows the animal through the death clip.
		SingletonUnity<PlayerCamera>.Instance.transform.parent = base.Owner.HeadTransform;
		player.PlayCameraAnim(base.Owner.Data);
		// Both the level end and the blood effect are timed on this camera clip, looked up as
		// "attackCamera_" followed by the animal's resName.
		clipLength = SingletonUnity<PlayerCamera>.Instance.GetComponent<Animation>()["attackCamera_" + base.Owner.Data.resName].length;
		SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.SetLevelEnd(LevelManager.LevelState.Lost, clipLength);
		this.PlayerDieFX(clipLength);
	}

	public void AttackSucceed()
	{
		SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.NearWeapon.SetState(1);
		this.PlayNearKill();
		SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GamePlayState);
		this.step = 2;
	}

	public override void Enter(int previousState)
	{
		base.Owner.IsMoveLocked = true;
		base.Owner.PlayAnim(AnimationType.AttackIng, 0.2f);
		this.step = 0;
		PlayerCamera camera = SingletonUnity<PlayerCamera>.Instance;
		SingletonUnity<PlayerCamera>.Instance.LookAtAnimalPart(base.Owner.HeadTransform.position, base.Owner.Data.attackStartTime + 0.1f);
		camera.SetCameraState(PlayerCamera.State.Attack);
		SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.ShowNearWeapon(true);
		// Rise target is camera height minus the animal's Position height minus 1.2. For example
		// a camera at 3.0 and an animal at 0.5 gives 1.3.
		this.riseHeight = camera.transform.position.y - base.Owner.Position.y - 1.2f;
		this.riseTimer = 0f;
		this.riseDuration = base.Owner.Data.attackStartTime;
		Vector3 toCamera = SingletonUnity<PlayerCamera>.Instance.transform.position - base.Owner.Position;
		// Y is zeroed so the animal only turns around the vertical axis.
		toCamera.y = 0f;
		this.targetRotation = Quaternion.LookRotation(toCamera);
		this.startRotation = base.Owner.transform.rotation;
		this.startPosition = base.Owner.Position;
		SingletonDontDestoryUnity<GameManger>.Instance.StartAttack(base.Owner);
	}

	public override void Exit(int nextState)
	{
	}

	public void KillHit()
	{
		base.Owner.NotifyNearKill();
		base.Owner.SpecialProcessingHit(true);
	}

	public void PlayerDieFX(float duration)
	{
		string path = "FX/BloodEffect";
		GameObject effect = SingletonUnity<PoolManager>.Instance.ActiveGameObject(path);
		if (effect != null)
		{
			effect.SetActiveRecursively(true);
			BloodEffect bloodEffect = effect.GetComponent<BloodEffect>();
			// With duration 2 the times are 0, 0.7, 1.6 and 2.5, and the effect goes back to the
			// pool after 3 seconds, later than its last time.
			bloodEffect.SetTime(0f, duration * 0.35f, duration * 0.8f, duration + 0.5f);
			this.RecyleObject(duration + 1f, effect, path);
		}
	}

	public void PlayNearKill()
	{
		this.KillHit();
	}

	private void RecyleObject(float delay, GameObject effect, string path)
	{
		SingletonUnity<PoolManager>.Instance.Destory(effect, path, delay);
	}

	public void ReturnAnimaSpeed()
	{
		float attackClipTime = base.Owner.Data.attackEndTime - base.Owner.Data.attackStartTime;
		// Hang time is scaled by NumButton − 1. Example: a 1.5 s clip, hang 0.5 and NumButton 4
		// give 1.5 / 1.5 = speed 1. When NumButton is 1 or less, hangTime is not positive and the
		// speed stays 1.
		float hangTime = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData.attackHangTime * (SingletonDontDestoryUnity<GameManger>.Instance.NumButton - 1);
		float playAnimSpeed = 1f;
		if (hangTime > 0f)
		{
			playAnimSpeed = attackClipTime / hangTime;
		}
		base.Owner.SetPlayAnimSpeed(playAnimSpeed);
	}

	public override void Update()
	{
		switch (this.step)
		{
		case 0:
		{
			if (base.Owner.CurrentAnimState.time < base.Owner.Data.attackStartTime)
			{
				this.riseTimer += Time.deltaTime;
				float t = this.riseTimer / this.riseDuration;
				// Clamped so the pose holds at full height and final rotation once riseTimer
				// passes riseDuration.
				float clampedT = Mathf.Clamp01(t);
				Vector3 position = base.Owner.Position;
				position.y = this.startPosition.y + Mathf.Lerp(0f, this.riseHeight, clampedT);
				base.Owner.transform.position = position;
				base.Owner.transform.rotation = Quaternion.Slerp(this.startRotation, this.targetRotation, clampedT);
			}
			else
			{
				float attackClipTime = base.Owner.Data.attackEndTime - base.Owner.Data.attackStartTime;
				float hangTime = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData.attackHangTime;
				if (SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.IsUseProp(Player.PropType.Drink))
				{
					// Example: a 1.2 s clip and hang 0.4, doubled by Drink to 0.8, with NumButton
					// 3 give 2.4, so speed 0.5.
					hangTime *= 2f;
				}
				if (SingletonUnity<GameHelperManager>.Instance.GetAttackState())
				{
					// When GetAttackState is true the clip is frozen at speed 0 instead of being
					// stretched.
					base.Owner.SetPlayAnimSpeed(0f);
				}
				else
				{
					hangTime *= SingletonDontDestoryUnity<GameManger>.Instance.NumButton;
					float playAnimSpeed = attackClipTime / hangTime;
					base.Owner.SetPlayAnimSpeed(playAnimSpeed);
				}
				this.step = 1;
			}
			SingletonUnity<PlayerCamera>.Instance.UpdateLookAtAnimalPart(base.Owner.HeadTransform.transform.position);
			break;
		}
		case 1:
			SingletonUnity<PlayerCamera>.Instance.UpdateLookAtAnimalPart(base.Owner.HeadTransform.transform.position);
			break;
		}
	}
}
