/// <summary>
/// How the player sees through the sight: plain, or the thermal view of the goggles (EffectManager
/// hides the muzzle flash then).
/// </summary>
public enum SightType
{
    NORMAL,
    INFRARED
}
