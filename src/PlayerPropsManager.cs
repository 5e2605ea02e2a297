using UnityEngine;

/// <summary>
/// The player's state on a stage that the view and the props share: whether the view is being
/// turned to a target and whether the player may act, and the zombies' pace.
/// </summary>
public class PlayerPropsManager : MonoBehaviour, IZombieEnvironment
{
    public SnipUIManager snipUIManager;
    // While true the view turns to its look-at target instead of following the finger.
    public bool continueLerpView;
    public bool lockUserBehaviour;
    public float zombieMotionSpeed { get; set; } = 1;
}
