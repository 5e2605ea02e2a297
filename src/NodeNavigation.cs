/// <summary>
/// Follows a NavPath route node by node: the animal joins each node whose circle it enters
/// (Animal.SetNode) and brakes once inside half the last node's radius, turning to endDirection
/// when one is given (VectorXZ.zero means none).
/// </summary>
public class NodeNavigation : Navigation
{
    private Node[] path;
    private Node target;
    private VectorXZ endDirection;
    private int index;

    public NodeNavigation(Animal animal, Node[] path, Node target, VectorXZ endDirection) : base(animal)
    {
        this.path = path;
        this.target = target;
        this.endDirection = endDirection;
        // path[0] is the node the animal stands in.
        index = path.Length > 1 ? 1 : 0;
    }

    public override Node TargetNode
    {
        get { return target; }
    }

    public override VectorXZ CalculateDirection(Animal animal)
    {
        VectorXZ position = (VectorXZ)animal.Position;
        Node node = path[index];
        if (node.ContainInside(position, 1f))
        {
            animal.SetNode(node);
            if (index < path.Length - 1)
            {
                index++;
                node = path[index];
            }
        }
        if (index == path.Length - 1 && node.ContainInside(position, 0.5f))
        {
            animal.IsBraking = true;
        }
        if (animal.IsBraking)
        {
            return endDirection.Equals(VectorXZ.zero) ? animal.Forward : endDirection;
        }
        VectorXZ direction = (VectorXZ)(node.transform.position - animal.Position);
        direction.Normalize();
        return direction;
    }
}
