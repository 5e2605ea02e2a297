/// <summary>
/// A steering term added to the navigation's direction (Animal.SetAdjustor).
/// </summary>
public abstract class Adjustor
{
    public abstract VectorXZ CalculateDirection(Animal animal);
}
