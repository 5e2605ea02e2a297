using System.IO;
using UnityEngine;

/// <summary>
/// A catalogue entry shipped with the game under Resources: always available, never downloaded.
/// AssetPath is its path ("Assets/Resources/" and the extension may be part of it).
/// </summary>
public class LocalAsset : AssetBase
{
    public override void Init()
    {
        AssetPath = AssetPath.Replace('\\', '/');
        AssetName = Path.GetFileNameWithoutExtension(AssetPath);
        int index = AssetPath.IndexOf("Resources/");
        ResourcePath = Path.ChangeExtension(index < 0 ? AssetPath : AssetPath.Substring(index + "Resources/".Length), null);
        // No local file: an empty path keeps the file clean-up and deletes away from it.
        LocalPath = string.Empty;
    }

    public override bool Load()
    {
        if (!IsLoaded)
        {
            LoadedObject = Resources.Load(ResourcePath);
        }
        return IsLoaded;
    }

    public override object LoadAsset(string name)
    {
        Load();
        return LoadedObject;
    }

    public override bool IsDone
    {
        get { return true; }
    }
}
