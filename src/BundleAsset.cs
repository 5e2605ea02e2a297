using System;
using System.IO;
using UnityEngine;

public class BundleAsset : AssetBase
{
	public AssetBundle Bundle
	{
		get
		{
			return this.LoadedObject as AssetBundle;
		}
		set
		{
			this.LoadedObject = value;
		}
	}

	/// <summary>
	/// AssetName becomes AssetPath's file name without folders or extension, with ZIP_SUFFIX removed.
	/// An empty AssetPath leaves it empty and logs an error.
	/// </summary>
	public void GetName()
	{
		if (string.IsNullOrEmpty(this.AssetPath))
		{
			this.AssetName = string.Empty;
			Debug.LogError("Name is Erro!!!!!");
		}
		else
		{
			this.AssetName = Path.GetFileNameWithoutExtension(this.AssetPath);
			// Also strips a backslash folder prefix where backslash is not the platform separator.
			int backslashIndex = this.AssetName.LastIndexOf('\\');
			if (backslashIndex != -1)
			{
				this.AssetName = this.AssetName.Substring(backslashIndex + 1);
			}
			if (this.AssetName.Contains(ZIP_SUFFIX))
			{
				this.AssetName = this.AssetName.Replace(ZIP_SUFFIX, string.Empty);
			}
		}
	}

	/// <summary>
	/// Builds ResourcePath (the download URL), DownloadPath (the local path under a four-digit FolderNumber
	/// folder, e.g. 7 -&gt; "0007") and LocalPath (the same local path with ZIP_SUFFIX removed). When
	/// AssetManager.IsUseLocalVersion is set, LocalPath points under Application.dataPath instead.
	/// </summary>
	public void GetPathName()
	{
		this.AssetPath = this.AssetPath.Replace('\\', '/');
		this.pathBuilder.Length = 0;
		this.pathBuilder.AppendFormat("{0}/{1}/{2}", AssetManager.VersionFileBaseName, AssetManager.VersionStr, this.AssetPath);
		this.ResourcePath = DownLoadManager.TEST_DOWNLOAD_URL + this.pathBuilder.ToString();
		this.ResourcePath = this.ResourcePath.Replace(Path.DirectorySeparatorChar, '/');
		this.pathBuilder.Length = 0;
		this.pathBuilder.AppendFormat("{0}/{1}/{2}", AssetManager.VersionFileBaseName, this.FolderNumber.ToString("D4"), this.AssetPath);
		this.DownloadPath = Path.Combine(Application.persistentDataPath, this.pathBuilder.ToString());
		this.pathBuilder = this.pathBuilder.Replace(ZIP_SUFFIX, string.Empty);
		this.LocalPath = Path.Combine(Application.persistentDataPath, this.pathBuilder.ToString());
		this.LocalPath = this.LocalPath.Replace('/', Path.DirectorySeparatorChar);
		if (AssetManager.IsUseLocalVersion)
		{
			string relativePath = this.AssetPath.Replace(ZIP_SUFFIX, string.Empty).Replace("Assets", string.Empty);
			this.LocalPath = Application.dataPath + relativePath;
		}
		// LocalPath must be absolute here, or the Uri constructor throws.
		this.LocalUri = new Uri(this.LocalPath);
	}

	public override void Init()
	{
		this.GetName();
		this.GetPathName();
	}

	/// <summary>
	/// Returns true without reloading when IsLoaded is set. The local file is deleted only when
	/// loading throws; a null bundle just returns false.
	/// </summary>
	public override bool Load()
	{
		bool result;
		if (this.IsLoaded)
		{
			result = true;
		}
		else
		{
			try
			{
				this.Bundle = AssetBundle.LoadFromFile(this.LocalPath);
				result = (this.Bundle != null);
			}
			catch (Exception)
			{
				Debug.Log(this.AssetName + "asset May be some erro,need delete file");
				this.DeleteLocalFile();
				result = false;
			}
		}
		return result;
	}

	public override object LoadAsset()
	{
		return this.LoadAsset(this.AssetName);
	}

	public override object LoadAsset(string assetName)
	{
		object result;
		try
		{
			result = this.Bundle.LoadAsset(assetName);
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
		AssetBundle bundle = this.Bundle;
		if (bundle != null)
		{
			bundle.Unload(unloadAllLoadedObjects);
			UnityEngine.Object.Destroy(bundle);
			this.Bundle = null;
			this.LoadedObject = null;
			Resources.UnloadUnusedAssets();
		}
	}

	public override bool IsDone
	{
		get
		{
			// True only when the file exists and IsDownloading is false.
			return File.Exists(this.LocalPath) && !this.IsDownloading;
		}
	}
}
