using System.Runtime.CompilerServices;
using UnityEngine;

public class NearWeaponIn : FSMState<NearWeapon>
{
	public NearWeaponIn(NearWeapon nearWeapon)
	{
		base.Prop_0 = nearWeapon;
	}

	/// <summary>
	/// On entry, plays the StartCounter clip on the weapon's Animation.
	/// </summary>
	public override void Enter(int previousState)
	{
		base.Prop_0.GetComponent<Animation>().Play("StartCounter");
	}
}
