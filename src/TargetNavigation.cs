using UnityEngine;

/// <summary>
/// Heads straight at the player's camera (the attack run).
/// </summary>
public class TargetNavigation : Navigation
{
    public TargetNavigation(Animal animal) : base(animal)
    {
    }

    public override VectorXZ CalculateDirection(Animal animal)
    {
        VectorXZ direction = (VectorXZ)(SingletonUnity<PlayerCamera>.Instance.transform.position - animal.Position);
        direction.Normalize();
        return direction;
    }
}
