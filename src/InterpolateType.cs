/// <summary>
/// Three named choices; by default they are stored as the integers 0, 1 and 2.
/// </summary>
public enum InterpolateType
{
    EASE_TO,
    EASE_FROM,
    EASE_BETWEEN
}
