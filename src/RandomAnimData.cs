using System.Reflection;

/// <summary>
/// An extra animal that may appear in the levels whose RandomAnimalDataName is RandomAnimName:
/// count of AnimalName, each placed with a chance of rate percent.
/// </summary>
[Obfuscation(Exclude = true)]
public class RandomAnimData
{
    public string RandomAnimName;
    public string AnimalName;
    public int count = 1;
    public int rate = 100;
}
