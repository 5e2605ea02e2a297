using System.Runtime.CompilerServices;
using UnityEngine;

public class NearWeaponFailure : FSMState<NearWeapon>
{
	public NearWeaponFailure(NearWeapon nearWeapon)
	{
		base.Prop_0 = nearWeapon;
	}

	/// <summary>
	/// On entry, plays the FailureCounter clip on the weapon's Animation.
	/// </summary>
	public override void Enter(int previousState)
	{
		base.Prop_0.GetComponent<Animation>().Play("FailureCounter");
	}
}
