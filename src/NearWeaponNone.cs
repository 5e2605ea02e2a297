/*
 * Idle state with no behaviour of its own; it only records its owner.
 */
using System.Runtime.CompilerServices;

public class NearWeaponNone : FSMState<NearWeapon>
{
	public NearWeaponNone(NearWeapon nearWeapon)
	{
		base.Owner = nearWeapon;
	}
}
