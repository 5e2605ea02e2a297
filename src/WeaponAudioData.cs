using System.Reflection;

/// <summary>
/// A weapon's sound set, keyed by WeaponAudioName; no present caller reads more than the key.
/// </summary>
[Obfuscation(Exclude = true)]
public class WeaponAudioData
{
    public string WeaponAudioName;
}
