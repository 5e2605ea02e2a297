using UnityEngine;

public class ExampleAttackComponent : MonoBehaviour 
{
	public GameObject projectilePrefab;
	public Transform launchPointWeapon;
	
	public void MeleeAttack(AIBehaviors_AttackData attackData)
	{
		Debug.Log("Melee attack");
		
		// Melee attack damage is handled by the animation NOT by this callback!
	}
	
	/// <summary>
	/// The projectile spawns at the launch point facing this object's rotation. The prefab must
	/// carry ExampleProjectile.
	/// </summary>
	public void RangedAttack(AIBehaviors_AttackData attackData)
	{
		GameObject projectile = Instantiate(projectilePrefab, launchPointWeapon.position, transform.rotation) as GameObject;
		projectile.GetComponent<ExampleProjectile>().damage = attackData.damage;
	}
}
