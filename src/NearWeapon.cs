/*
 * Melee weapon view run by a four-state machine: 0 plays the intro, 1 success, 2 failure, and 3 is
 * idle. Update drives the current state, and SetState switches by index. Awake caches child mesh
 * renderers and the Blood_FX_Point child. SetWeaponVisual toggles those renderers.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class NearWeapon : MonoBehaviour
{
	public Transform BloodFXPointTransform;

	private MeshRenderer[] meshRenderers;

	private StateMachine<NearWeapon> stateMachine;

	private bool isVisible = true;

	public NearWeapon()
	{
	}

	private void Awake()
	{
		this.stateMachine = new StateMachine<NearWeapon>(this, 4);
		this.stateMachine.AddState(new NearWeaponIn(this), 0);
		this.stateMachine.AddState(new NearWeaponSuccess(this), 1);
		this.stateMachine.AddState(new NearWeaponFailure(this), 2);
		this.stateMachine.AddState(new NearWeaponNone(this), 3);
		this.meshRenderers = base.GetComponentsInChildren<MeshRenderer>();
		this.BloodFXPointTransform = TransformUtil.FindChildTransform(base.transform, "Blood_FX_Point");
	}

	public void SetState(int state)
	{
		this.stateMachine.SetState(state);
	}

	public void SetWeaponVisual(bool visible)
	{
		// Acts only on a change. Because isVisible starts true, a first call with true does
		// nothing.
		if (this.isVisible != visible)
		{
			this.isVisible = visible;
			if (this.meshRenderers != null)
			{
				for (int i = 0; i < this.meshRenderers.Length; i++)
				{
					this.meshRenderers[i].enabled = visible;
				}
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.stateMachine.Update();
	}
}
