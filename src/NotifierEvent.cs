/// <summary>
/// Event ids for Animal.Notify (0 alert, 1 hit, 2 stun).
/// </summary>
public static class NotifierEvent
{
    public const int DirectDetection = 0;
}
