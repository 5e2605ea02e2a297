/// <summary>
/// Steering of a moving animal: the direction it heads for this frame (length up to 1) and the
/// node it is bound for, if any. A new navigation releases the brake.
/// </summary>
public abstract class Navigation
{
    protected Navigation(Animal animal)
    {
        animal.IsBraking = false;
    }

    public virtual Node TargetNode
    {
        get { return null; }
    }

    public abstract VectorXZ CalculateDirection(Animal animal);
}
