using UnityEngine;

/// <summary>
/// The HUD of the endless mode; its controller sets the zombies' pace.
/// </summary>
public class EndlessSniperUIManager : MonoBehaviour
{
    public IZombieEnvironment endlessSniperController;
}
