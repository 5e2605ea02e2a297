using UnityEngine;

/// <summary>
/// Scene object of a special level; GameManger destroys it when the level ends. It adds nothing
/// else: no caller asks more of it.
/// </summary>
public class SpecialLevelManager : SingletonUnity<SpecialLevelManager>
{
}
