// Stands in for the asset-store AI behaviour framework (AIBehaviors, its attack data, triggers, defend state and example projectile scripts).
using UnityEngine;

public class AIBehaviors : MonoBehaviour
{
    public float health = 100f;

    public void BeHurt(float damage)
    {
        health -= damage;
    }
}

public class AIBehaviors_AttackData
{
    public float damage;
}

public abstract class BaseTrigger
{
    protected abstract void Init();
    protected abstract bool Evaluate(AIBehaviors fsm);
}

public class DefendState
{
}

public class ExampleProjectile : MonoBehaviour
{
    public float damage;
}

public class ProjectileCollider : MonoBehaviour
{
}
