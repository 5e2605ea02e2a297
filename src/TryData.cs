/// <summary>
/// Whether a shop trial weapon is equipped in this session; game over takes it back.
/// </summary>
public static class TryData
{
    private static bool isTrying;

    public static bool GetIsTrying()
    {
        return isTrying;
    }

    public static void SetIsTrying(bool trying)
    {
        isTrying = trying;
    }
}
