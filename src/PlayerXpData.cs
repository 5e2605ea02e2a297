using System.Reflection;

/// <summary>
/// One player level: the XP it takes to reach the next one and the coins that level-up pays.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerXpData
{
    public string playerLevel;
    public int playerXP;
    public int levelupReward;
}
