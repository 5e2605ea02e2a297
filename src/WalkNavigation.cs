/// <summary>
/// A short walk to a free spot of the node the animal stands in (straight ahead when it has
/// none); it brakes on arrival.
/// </summary>
public class WalkNavigation : Navigation
{
    private VectorXZ target;

    public WalkNavigation(Animal animal) : base(animal)
    {
        Node node = animal.Node_1;
        target = node != null ? node.GetRandomEmptyPosition(animal.Single_8) : (VectorXZ)(animal.Vector3_1 + animal.transform.forward * 3f);
    }

    public override VectorXZ CalculateDirection(Animal animal)
    {
        VectorXZ direction = (VectorXZ)(target.toVector3(0f) - animal.Vector3_1);
        if (animal.Boolean_10 || direction.Magnitude < animal.Single_6 + 0.5f)
        {
            animal.Boolean_10 = true;
            return animal.Forward;
        }
        direction.Normalize();
        return direction;
    }
}
