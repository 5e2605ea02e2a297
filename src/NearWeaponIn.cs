/*
 * When entered, plays the "StartCounter" clip on the owning weapon's Animation component.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class NearWeaponIn : FSMState<NearWeapon>
{
	public NearWeaponIn(NearWeapon nearWeapon)
	{
		base.Owner = nearWeapon;
	}

	public override void Enter(int previousState)
	{
		base.Owner.GetComponent<Animation>().Play("StartCounter");
	}
}
