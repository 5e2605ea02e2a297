using System;
using System.IO;
using UnityEngine;

public class BundleAsset : AssetBase
{
	public AssetBundle AssetBundle_0
	{
		get
		{
			return this.Object_0 as AssetBundle;
		}
		set
		{
			this.Object_0 = value;
		}
	}

	/// <summary>
	/// String_0 becomes String_1's file name without folders or extension, with string_0 removed.
	/// An empty String_1 leaves it empty and logs an error.
	/// </summary>
	public void GetName()
	{
		if (string.IsNullOrEmpty(this.String_1))
		{
			this.String_0 = string.Empty;
			Debug.LogError("Name is Erro!!!!!");
		}
		else
		{
			this.String_0 = Path.GetFileNameWithoutExtension(this.String_1);
			// Also strips a backslash folder prefix where backslash is not the platform separator.
			int num = this.String_0.LastIndexOf('\\');
			if (num != -1)
			{
				this.String_0 = this.String_0.Substring(num + 1);
			}
			if (this.String_0.Contains(string_0))
			{
				this.String_0 = this.String_0.Replace(string_0, string.Empty);
			}
		}
	}

	/// <summary>
	/// Builds String_5 (the download path), String_4 (the local path under a four-digit Int32_0
	/// folder, e.g. 7 -&gt; "0007") and String_3 (the same local path with string_0 removed). When
	/// AssetManager.IsUseLocalVersion is set, String_3 points under Application.dataPath instead.
	/// </summary>
	public void GetPathName()
	{
		this.String_1 = this.String_1.Replace('\\', '/');
		this.stringBuilder_0.Length = 0;
		this.stringBuilder_0.AppendFormat("{0}/{1}/{2}", AssetManager.VersionFileBaseName, AssetManager.VersionStr, this.String_1);
		this.String_5 = DownLoadManager.TEST_DOWNLOAD_URL + this.stringBuilder_0.ToString();
		this.String_5 = this.String_5.Replace(Path.DirectorySeparatorChar, '/');
		this.stringBuilder_0.Length = 0;
		this.stringBuilder_0.AppendFormat("{0}/{1}/{2}", AssetManager.VersionFileBaseName, this.Int32_0.ToString("D4"), this.String_1);
		this.String_4 = Path.Combine(Application.persistentDataPath, this.stringBuilder_0.ToString());
		this.stringBuilder_0 = this.stringBuilder_0.Replace(string_0, string.Empty);
		this.String_3 = Path.Combine(Application.persistentDataPath, this.stringBuilder_0.ToString());
		this.String_3 = this.String_3.Replace('/', Path.DirectorySeparatorChar);
		if (AssetManager.IsUseLocalVersion)
		{
			string text = this.String_1.Replace(string_0, string.Empty).Replace("Assets", string.Empty);
			this.String_3 = Application.dataPath + text;
		}
		// String_3 must be absolute here, or the Uri constructor throws.
		this.Uri_0 = new Uri(this.String_3);
	}

	public override void Init()
	{
		this.GetName();
		this.GetPathName();
	}

	/// <summary>
	/// Returns true without reloading when Boolean_4 is set. The local file is deleted only when
	/// loading throws; a null bundle just returns false.
	/// </summary>
	public override bool Load()
	{
		bool loaded = this.Boolean_4;
		bool result;
		if (loaded)
		{
			result = true;
		}
		else
		{
			try
			{
				this.AssetBundle_0 = AssetBundle.LoadFromFile(this.String_3);
				result = (this.AssetBundle_0 != null);
			}
			catch (Exception)
			{
				Debug.Log(this.String_0 + "asset May be some erro,need delete file");
				this.DeleteLocalFile();
				result = false;
			}
		}
		return result;
	}

	public override object LoadAsset()
	{
		return this.LoadAsset(this.String_0);
	}

	public override object LoadAsset(string assetName)
	{
		object result;
		try
		{
			result = this.AssetBundle_0.LoadAsset(assetName);
		}
		catch (NullReferenceException)
		{
			Debug.Log(assetName + "asset May be some erro,need delete file");
			this.DeleteLocalFile();
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Does nothing when no bundle is loaded. Otherwise it unloads, clears both references and
	/// frees unused assets.
	/// </summary>
	public override void UnLoad(bool unloadAllLoadedObjects)
	{
		AssetBundle bundle = this.AssetBundle_0;
		if (bundle != null)
		{
			bundle.Unload(unloadAllLoadedObjects);
			UnityEngine.Object.Destroy(bundle);
			this.AssetBundle_0 = null;
			this.Object_0 = null;
			Resources.UnloadUnusedAssets();
		}
	}

	public override bool Boolean_5
	{
		get
		{
			// True only when the file exists and Boolean_6 is false.
			return File.Exists(this.String_3) && !this.Boolean_6;
		}
	}
}
