/*
 * Runs an animal at the camera until it is close enough to attack, as a state of the animal's
 * state machine. Enter picks the attack node nearest the camera. If AnimGo can route there, the
 * animal goes to it first (moveStep 0) and switches to TargetNavigation on arrival; otherwise it
 * uses TargetNavigation at once (moveStep 1). In moveStep 1, Update compares the horizontal
 * distance to attackDistance, then either enters the Attack state or idles while another animal
 * attacks. attackStep steps through camera lock-on and the weapon change as the time to reach the
 * camera shrinks.
 */
using UnityEngine;

public class AttackRun : FSMState<Animal>
{
	public enum AttackState
	{
		AttackRun,
		AttackWaiting
	}

	private AttackRun.AttackState attackState;

	/// <summary>
	/// All three slots are null on every path shown, and the array is handed to the owner through
	/// SetAdjustor.
	/// </summary>
	private Adjustor[] adjustors = new Adjustor[3];

	/// <summary>
	/// Replaced in Enter by the animal's attackDistanceFromCamera.
	/// </summary>
	private float attackDistance = 2.2f;

	private float lookStartTime;

	private float remainTime;

	private int moveStep;

	/// <summary>
	/// 0 before lock-on, 1 once the camera locks on, 2 after the sight turn and weapon change.
	/// </summary>
	private int attackStep;

	private Transform cameraTransform;

	public AttackRun.AttackState CurrentAttackState
	{
		get
		{
			return this.attackState;
		}
		set
		{
			this.attackState = value;
		}
	}

	public AttackRun(Animal animal)
	{
		base.Owner = animal;
	}

	public override void Enter(int previousState)
	{
		Node nearWithCameraNode = this.GetNearWithCameraNode();
		// Also skipped when the nearest node is the one the animal last passed, which sends it
		// straight to TargetNavigation.
		if (nearWithCameraNode != null && nearWithCameraNode != base.Owner.LastNode)
		{
			if (!base.Owner.AnimGo(0, nearWithCameraNode))
			{
				this.adjustors[0] = null;
				base.Owner.SettingMovePar(0, new TargetNavigation(base.Owner));
				this.adjustors[1] = null;
				this.adjustors[2] = null;
				this.moveStep = 1;
			}
			else
			{
				this.adjustors[0] = null;
				this.adjustors[1] = null;
				this.adjustors[2] = null;
				this.moveStep = 0;
			}
		}
		else
		{
			this.adjustors[0] = null;
			base.Owner.SettingMovePar(0, new TargetNavigation(base.Owner));
			this.adjustors[1] = null;
			this.adjustors[2] = null;
			this.moveStep = 1;
		}
		base.Owner.SetAdjustor(this.adjustors);
		base.Owner.IsAnimSpeedSynced = true;
		base.Owner.IsBraking = false;
		base.Owner.PlayAnim(AnimationType.Run, WrapMode.Loop, 0.333f);
		this.CurrentAttackState = AttackRun.AttackState.AttackRun;
		this.cameraTransform = SingletonUnity<PlayerCamera>.Instance.transform;
		this.attackStep = 0;
		this.attackDistance = base.Owner.Data.attackDistanceFromCamera;
	}

	public override void Enter(int previousState, object[] args)
	{
		// Mode 1 restores the movement settings and the run clip. Any other mode does nothing.
		int mode = (int)args[0];
		if (mode == 1)
		{
			base.Owner.SettingMovePar(0);
			base.Owner.PlayAnim(AnimationType.Run, WrapMode.Loop, 0.333f);
		}
	}

	private void EnterAttackWaiting()
	{
		base.Owner.PlayAnim(AnimationType.Idle1, WrapMode.Loop, 0.5f);
		base.Owner.IsMoveLocked = true;
	}

	public override void Exit(int nextState)
	{
	}

	public Node GetNearWithCameraNode()
	{
		Node node = null;
		System.Collections.Generic.List<Node> nodes = ListedUnity<Node>.List;
		// Starts at float.MaxValue. Returns null when no node has isAttackNode set.
		float nearestSqrDistance = float.MaxValue;
		Vector3 cameraPosition = SingletonUnity<PlayerCamera>.Instance.transform.position;
		for (int i = 0; i < nodes.Count; i++)
		{
			Node candidate = nodes[i];
			if (candidate.isAttackNode)
			{
				Vector3 offset = cameraPosition - candidate.transform.position;
				float sqrMagnitude = offset.sqrMagnitude;
				// Strict comparison, so on equal distances the earlier node in the list is kept.
				if (nearestSqrDistance > sqrMagnitude)
				{
					nearestSqrDistance = sqrMagnitude;
					node = candidate;
				}
			}
		}
		return node;
	}

	/// <summary>
	/// Waits if any animal already has IsAttackOrGameEnd set; otherwise moves to state 7.
	/// </summary>
	public void StartAttackOrWait()
	{
		System.Collections.Generic.List<Animal> animals = ListedUnity<Animal>.List;
		for (int i = 0; i < animals.Count; i++)
		{
			if (animals[i].IsAttackOrGameEnd)
			{
				// Once waiting, the idle clip is left running.
				if (this.CurrentAttackState == AttackRun.AttackState.AttackRun)
				{
					this.CurrentAttackState = AttackRun.AttackState.AttackWaiting;
					this.EnterAttackWaiting();
				}
				return;
			}
		}
		base.SetState((int)Animal.AnimalState.Attack);
	}

	public override void Notify(int eventId, object[] args)
	{
		// Event 2 stuns the animal only before lock-on. After that the event is ignored.
		if (eventId == 2 && this.attackStep == 0)
		{
			base.SetState((int)Animal.AnimalState.Stun);
		}
	}

	public override void Update()
	{
		AttackRun.AttackState state = this.CurrentAttackState;
		if (state == AttackRun.AttackState.AttackRun)
		{
			if (this.moveStep == 0)
			{
				// Arrival is detected when LastNode equals NavigationNode. TargetNavigation then
				// takes over and moveStep becomes 1.
				if (base.Owner.NavigationNode != null && base.Owner.LastNode == base.Owner.NavigationNode)
				{
					this.adjustors[0] = null;
					base.Owner.SettingMovePar(0, new TargetNavigation(base.Owner));
					this.adjustors[1] = null;
					this.adjustors[2] = null;
					base.Owner.SetAdjustor(this.adjustors);
					this.moveStep = 1;
				}
			}
			else if (this.moveStep == 1)
			{
				Vector3 cameraPosition = this.cameraTransform.position;
				// Squared values avoid a square root. With attackDistance 2.2 the threshold is
				// 4.84. The lock-on checks below still run in the same frame after
				// StartAttackOrWait.
				if (VectorXZ.SqrMagnitude((VectorXZ)(base.Owner.Position - cameraPosition)) <= this.attackDistance * this.attackDistance)
				{
					this.StartAttackOrWait();
				}
				if (this.attackStep < 2)
				{
					Vector3 currentCameraPosition = this.cameraTransform.position;
					float distance = VectorXZ.Distance((VectorXZ)base.Owner.Position, (VectorXZ)currentCameraPosition);
					// Seconds until the animal is within range at speed ReferenceSpeed. For example 5 −
					// 2.2 at 2.8 gives 1.0, so lock-on starts now.
					this.remainTime = (distance - this.attackDistance) / base.Owner.ReferenceSpeed;
					if (this.remainTime <= 1f && this.attackStep == 0)
					{
						// The camera turn takes 0.7 of the remaining time, so a remainTime of 1.0
						// gives 0.7 s.
						SingletonUnity<PlayerCamera>.Instance.LookAttackAnimal(base.Owner.HeadTransform.position, this.remainTime * 0.7f);
						SingletonUnity<PlayerCamera>.Instance.SetCameraState(PlayerCamera.State.AttackRun);
						this.lookStartTime = this.remainTime;
						this.attackStep = 1;
						SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.StartAttack();
					}
					else if (this.remainTime < this.lookStartTime * 0.5f && this.attackStep == 1)
					{
						// Reached once remainTime falls below half of lookStartTime. With
						// lookStartTime 1.0 that is under 0.5 s, and the sight turn and weapon
						// change each get 0.2 s.
						this.attackStep = 2;
						Player player = SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer;
						player.AttackChangeSightTurnState(this.lookStartTime * 0.2f);
						player.ChangeWeapon(this.lookStartTime * 0.2f);
					}
				}
			}
		}
		else
		{
			// Waiting: the attack starts as soon as no other animal attacks.
			this.StartAttackOrWait();
		}
	}
}
