/// <summary>
/// A weapon of the zombie-sniper game with the player's upgrade level; level 0 means not bought yet.
/// </summary>
public class UserWeapon
{
    public string id;
    public int level;
    public int maxLevel;
    public Resource resource;
}
