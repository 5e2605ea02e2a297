/// <summary>
/// A short walk to a free spot of the node the animal stands in (straight ahead when it has
/// none); it brakes on arrival.
/// </summary>
public class WalkNavigation : Navigation
{
    private VectorXZ target;

    public WalkNavigation(Animal animal) : base(animal)
    {
        Node node = animal.LastNode;
        target = node != null ? node.GetRandomEmptyPosition(animal.EmptyRadius) : (VectorXZ)(animal.Position + animal.transform.forward * 3f);
    }

    public override VectorXZ CalculateDirection(Animal animal)
    {
        VectorXZ direction = (VectorXZ)(target.toVector3(0f) - animal.Position);
        if (animal.IsBraking || direction.Magnitude < animal.Radius + 0.5f)
        {
            animal.IsBraking = true;
            return animal.Forward;
        }
        direction.Normalize();
        return direction;
    }
}
