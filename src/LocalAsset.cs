using System.IO;
using UnityEngine;

/// <summary>
/// A catalogue entry shipped with the game under Resources: always available, never downloaded.
/// String_1 is its path ("Assets/Resources/" and the extension may be part of it).
/// </summary>
public class LocalAsset : AssetBase
{
    public override void Init()
    {
        String_1 = String_1.Replace('\\', '/');
        String_0 = Path.GetFileNameWithoutExtension(String_1);
        int index = String_1.IndexOf("Resources/");
        String_5 = Path.ChangeExtension(index < 0 ? String_1 : String_1.Substring(index + "Resources/".Length), null);
        // No local file: an empty path keeps the file clean-up and deletes away from it.
        String_3 = string.Empty;
    }

    public override bool Load()
    {
        if (!Boolean_4)
        {
            Object_0 = Resources.Load(String_5);
        }
        return Boolean_4;
    }

    public override object LoadAsset(string name)
    {
        Load();
        return Object_0;
    }

    public override bool Boolean_5
    {
        get { return true; }
    }
}
