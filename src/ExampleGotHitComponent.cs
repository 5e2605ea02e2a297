/*
 * Applies a fixed projectileDamage to the AIBehaviors on this object whenever a collider carrying
 * ProjectileCollider enters its trigger.
 */
using UnityEngine;

public class ExampleGotHitComponent : MonoBehaviour 
{
	private AIBehaviors fsm;
	public float projectileDamage = 10;
	
	void Awake()
    {
        fsm = GetComponent<AIBehaviors>();
    }
    
	public void OnStartDefending(DefendState defendState)
	{
	}
	
	public void OnStopDefending(DefendState defendState)
	{	
	}
 
    void OnTriggerEnter(Collider col) 
    {	
        if (col.GetComponent<ProjectileCollider>() != null) 
        {
			fsm.BeHurt(projectileDamage);
        }
    }
}
