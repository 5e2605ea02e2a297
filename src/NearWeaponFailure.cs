/*
 * When entered, plays the "FailureCounter" clip on the owning weapon's Animation component.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class NearWeaponFailure : FSMState<NearWeapon>
{
	public NearWeaponFailure(NearWeapon nearWeapon)
	{
		base.Owner = nearWeapon;
	}

	public override void Enter(int previousState)
	{
		base.Owner.GetComponent<Animation>().Play("FailureCounter");
	}
}
