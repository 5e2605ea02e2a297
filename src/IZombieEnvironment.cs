/// <summary>
/// The pace of the zombies: 1 normal, below 1 slowed (time freeze).
/// </summary>
public interface IZombieEnvironment
{
    float zombieMotionSpeed { get; }
}
