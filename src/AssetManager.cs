/*
 * Keeps a catalogue of assets, grouped first by kind and then by name. Awake reads a main file
 * through DataReader to fill it, then deletes every local file under the asset root that the
 * catalogue does not expect. Lookups go through GetAsset, which searches AssetBundles before
 * LocalAssets, and LoadAsset loads an asset on first use. The download helpers start downloads and
 * merge the per-asset completion callbacks into one PackDownLoadState result. RegionFileCheck
 * builds a region's asset list and remembers, in a static dictionary, each region it has found
 * fully loadable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetManager : SingletonDontDestoryUnity<AssetManager>
{
	private static string MainFileName = "MainFile";

	private static string DebugMainFileName = "MainFileDebug";

	public static string VersionStr = "V001";

	public static string VersionFileBaseName = "WildHunter";

	/// <summary>
	/// Read in Awake to choose between DebugMainFileName and MainFileName, so it has to be set
	/// before this singleton wakes.
	/// </summary>
	public static bool IsUseLocalVersion = false;

	/// <summary>
	/// Maps kind to name to asset. InitAssetFileDict creates it with one empty inner dictionary per
	/// AssetsType value, and GetAssetByName adds any missing kind on demand.
	/// </summary>
	private Dictionary<AssetsType, Dictionary<string, AssetBase>> assetsByType;

	/// <summary>
	/// Root folder swept by DeleteNoUseFiles. Awake sets it to persistentDataPath combined with
	/// VersionFileBaseName.
	/// </summary>
	private static string localAssetRoot;

	/// <summary>
	/// Static, so it is shared by every instance and outlives any one of them. Only the keys are
	/// read; the value added is always 1.
	/// </summary>
	private static Dictionary<string, int> checkedRegions = new Dictionary<string, int>();

	public AssetManager()
	{
	}

	/// <summary>
	/// The first asset registered under a name wins; later duplicates with the same AssetName are
	/// ignored silently.
	/// </summary>
	private void AddAsset(AssetBase asset)
	{
		Dictionary<string, AssetBase> assetByName = this.GetAssetByName(asset.Kind);
		if (!assetByName.ContainsKey(asset.AssetName))
		{
			assetByName.Add(asset.AssetName, asset);
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Work only runs when the base Awake reports HasInstance, so a later copy of the singleton
		// does not rebuild the catalogue or delete files.
		if (SingletonDontDestoryUnity<AssetManager>.HasInstance)
		{
			AssetManager.localAssetRoot = Path.Combine(Application.persistentDataPath, AssetManager.VersionFileBaseName);
			// Must run before anything reads the catalogue. Without it assetsByType stays null,
			// and GetAssetByName then throws a NullReferenceException, which its
			// KeyNotFoundException catch does not handle.
			this.InitAssetFileDict();
			if (AssetManager.IsUseLocalVersion)
			{
				this.ProcessAssetFile(AssetManager.DebugMainFileName);
			}
			else
			{
				this.ProcessAssetFile(AssetManager.MainFileName);
			}
			// The sweep runs after the catalogue is filled. Run earlier, GetAsset would find
			// nothing and every local file would be deleted.
			this.DeleteNoUseFiles(AssetManager.localAssetRoot);
		}
	}

	/// <summary>
	/// Cancels each download by AssetName through DownLoadManager. Null entries are skipped.
	/// </summary>
	public void CancelDownLoad(List<AssetBase> assets)
	{
		for (int i = 0; i < assets.Count; i++)
		{
			AssetBase assetBase = assets[i];
			if (assetBase != null)
			{
				SingletonDontDestoryUnity<DownLoadManager>.Instance.CancelDownload(assetBase.AssetName);
			}
		}
	}

	public void DeleteLocalFile(string path)
	{
		if (File.Exists(path))
		{
			FileAttributes attributes = File.GetAttributes(path);
			// File.Delete throws on a read-only file, so that one flag is cleared first while the
			// other attributes are kept.
			if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				attributes &= ~FileAttributes.ReadOnly;
				File.SetAttributes(path, attributes);
			}
			File.Delete(path);
		}
	}

	/// <summary>
	/// Recurses through every subdirectory; any file whose name is not in the catalogue, or whose
	/// path differs from the asset's LocalPath, is removed.
	/// </summary>
	public void DeleteNoUseFiles(string directory)
	{
		if (Directory.Exists(directory))
		{
			FileInfo[] files = new DirectoryInfo(directory).GetFiles();
			foreach (FileInfo fileInfo in files)
			{
				this.ProcessFile(fileInfo);
			}
			// Files in a folder are handled before its subfolders. Folders are never removed, even
			// when they end up empty.
			string[] directories = Directory.GetDirectories(directory);
			foreach (string subDirectory in directories)
			{
				this.DeleteNoUseFiles(subDirectory);
			}
		}
	}

	public void DestoryAysn(List<AssetBase> assets)
	{
		// Copies the list because the coroutine empties what it receives, so the caller's list is
		// left untouched.
		List<AssetBase> list = new List<AssetBase>(assets);
		base.StartCoroutine(this.DestoryMyList(list));
	}

	/// <summary>
	/// Waits one frame and then unloads every entry of the list.
	/// </summary>
	private IEnumerator DestoryMyList(List<AssetBase> assets)
	{
		AssetBase assetBase = null;
		// The single yield pushes all unloading to the next frame.
		yield return null;
		while (assets.Count > 0)
		{
			assetBase = assets[0];
			assets.RemoveAt(0);
			assetBase.UnLoad(true);
			Debug.Log(assetBase.AssetPath);
		}
		yield break;
	}

	/// <summary>
	/// Checks only the player's current weapon, so the returned list holds at most one entry. It is
	/// empty when the weapon asset is loaded or done.
	/// </summary>
	public List<AssetBase> DownLoadFileCheck()
	{
		List<AssetBase> list = new List<AssetBase>();
		string currentUseWeapon = PlayerDataManager.GetCurrentUseWeapon();
		WeaponTableData weaponTableData = DataManager.GetWeaponTableData(currentUseWeapon);
		string weaponName = weaponTableData.CurrentData.weaponName;
		if (!this.IsCanLoadAsset(weaponName))
		{
			list.Add(this.GetAsset(weaponName));
		}
		return list;
	}

	public void DownLoadLoseFiles(List<AssetBase> assets, Action<AssetManager.PackDownLoadState> callback)
	{
		// Same as the three-argument overload with toFront set to true.
		this.DownLoadLoseFiles(assets, callback, true);
	}

	/// <summary>
	/// Every non-null asset reports through finishCallback exactly once; the callback fires when
	/// finishedCount reaches totalCount. Null entries still count in totalCount, so a list
	/// containing a null never reaches the final callback. An empty list never calls back at all.
	/// </summary>
	public void DownLoadLoseFiles(List<AssetBase> assets, Action<AssetManager.PackDownLoadState> callback, bool toFront)
	{
		// These locals are captured by finishCallback, so every callback made for this one call
		// shares and updates the same counters.
		int finishedCount = 0;
		int failedCount = 0;
		int totalCount = assets.Count;
		// Only ever moves from OK to Canceled. A single canceled asset makes the whole result
		// CANCEL, even when others failed for other reasons. Example: three assets, one canceled,
		// one failed and one done give finishedCount 3, failedCount 2 and a CANCEL result.
		DownLoadManager.ErrorCode errorCode = DownLoadManager.ErrorCode.OK;
		Action<AssetBase> finishCallback = delegate(AssetBase asset)
		{
			// Calls flagged by IsPaused are ignored and do not count toward completion.
			if (asset.IsPaused)
			{
				return;
			}
			finishedCount++;
			if (!asset.IsDone)
			{
				if (asset.Error == DownLoadManager.ErrorCode.Canceled)
				{
					errorCode = DownLoadManager.ErrorCode.Canceled;
				}
				failedCount++;
			}
			// Uses >= rather than ==, so the result is reported as soon as the count reaches
			// totalCount.
			if (finishedCount >= totalCount)
			{
				if (failedCount > 0)
				{
					if (errorCode == DownLoadManager.ErrorCode.Canceled)
					{
						callback(AssetManager.PackDownLoadState.CANCEL);
					}
					else
					{
						callback(AssetManager.PackDownLoadState.FAIL);
					}
				}
				else
				{
					callback(AssetManager.PackDownLoadState.SUCCEED);
				}
			}
		};
		for (int i = 0; i < assets.Count; i++)
		{
			AssetBase assetBase = assets[i];
			if (assetBase != null)
			{
				// Assets already marked IsDone count as finished at once, so the callback can
				// fire synchronously inside this loop.
				if (assetBase.IsDone)
				{
					finishCallback(assetBase);
				}
				else
				{
					assetBase.DownLoad(null, finishCallback, toFront);
				}
			}
		}
	}

	/// <summary>
	/// Counts results the same way as DownLoadLoseFiles, with a bool in place of the error code,
	/// and passes region back with the state. As there, an empty list never calls back.
	/// </summary>
	public void DownLoadRegionFiles(List<AssetBase> assets, Action<AssetManager.PackDownLoadState, string> callback, bool toFront, string region)
	{
		int finishedCount = 0;
		int failedCount = 0;
		int totalCount = assets.Count;
		bool canceled = false;
		Action<AssetBase> finishCallback = delegate(AssetBase asset)
		{
			if (asset.IsPaused)
			{
				return;
			}
			finishedCount++;
			if (!asset.IsDone)
			{
				if (asset.Error == DownLoadManager.ErrorCode.Canceled)
				{
					canceled = true;
				}
				failedCount++;
			}
			if (finishedCount >= totalCount)
			{
				if (failedCount > 0)
				{
					if (canceled)
					{
						callback(AssetManager.PackDownLoadState.CANCEL, region);
					}
					else
					{
						callback(AssetManager.PackDownLoadState.FAIL, region);
					}
				}
				else
				{
					callback(AssetManager.PackDownLoadState.SUCCEED, region);
				}
			}
		};
		for (int i = 0; i < assets.Count; i++)
		{
			AssetBase assetBase = assets[i];
			if (assetBase != null)
			{
				if (assetBase.IsDone)
				{
					finishCallback(assetBase);
				}
				else
				{
					assetBase.DownLoad(null, finishCallback, toFront);
				}
			}
		}
	}

	public AssetBase GetAsset(string name)
	{
		// AssetBundles is searched first, so a name registered under both kinds resolves to the
		// bundle.
		AssetBase asset = this.GetAsset(name, AssetsType.AssetBundles);
		if (asset == null)
		{
			asset = this.GetAsset(name, AssetsType.LocalAssets);
		}
		return asset;
	}

	public AssetBase GetAsset(string name, AssetsType type)
	{
		Dictionary<string, AssetBase> assetByName = this.GetAssetByName(type);
		AssetBase result = null;
		if (!assetByName.TryGetValue(name, out result))
		{
			return null;
		}
		return result;
	}

	public Dictionary<string, AssetBase> GetAssetByName(AssetsType type)
	{
		Dictionary<string, AssetBase> dictionary;
		try
		{
			// A kind missing from the map gets a new empty dictionary that is stored before it is
			// returned. Later adds to the returned dictionary are therefore kept in the catalogue.
			dictionary = this.assetsByType[type];
		}
		catch (KeyNotFoundException)
		{
			dictionary = new Dictionary<string, AssetBase>();
			this.assetsByType.Add(type, dictionary);
		}
		return dictionary;
	}

	/// <summary>
	/// Strips the folder and the last extension. For example "bgm_drivehunt.assetbundle" gives
	/// "bgm_drivehunt", and "a.b.c" gives "a.b". The backslash step also removes folders on
	/// platforms where Path does not treat '\' as a separator.
	/// </summary>
	public string GetName(string fileName)
	{
		fileName = Path.GetFileNameWithoutExtension(fileName);
		int backslashIndex = fileName.LastIndexOf('\\');
		if (backslashIndex != -1)
		{
			fileName = fileName.Substring(backslashIndex + 1);
		}
		return fileName;
	}

	/// <summary>
	/// Returns a sum of Size times Progress, not a ratio. Sizes 100 and 300 with progress 0.5 and 1
	/// give 50 + 300 = 350.
	/// </summary>
	public float GetToTalProgress(List<AssetBase> assets)
	{
		float doneSize = 0f;
		for (int i = 0; i < assets.Count; i++)
		{
			AssetBase assetBase = assets[i];
			if (assetBase != null)
			{
				doneSize += assetBase.Size * assetBase.Progress;
			}
		}
		return doneSize;
	}

	public long GetToTalSize(List<AssetBase> assets)
	{
		long totalSize = 0L;
		for (int i = 0; i < assets.Count; i++)
		{
			AssetBase assetBase = assets[i];
			if (assetBase != null)
			{
				totalSize += assetBase.Size;
			}
		}
		return totalSize;
	}

	/// <summary>
	/// Replaces the whole catalogue, so calling it again discards every registered asset.
	/// </summary>
	private void InitAssetFileDict()
	{
		Array values = Enum.GetValues(typeof(AssetsType));
		this.assetsByType = new Dictionary<AssetsType, Dictionary<string, AssetBase>>(values.Length);
		for (int i = 0; i < values.Length; i++)
		{
			AssetsType key = (AssetsType)values.GetValue(i);
			Dictionary<string, AssetBase> value = new Dictionary<string, AssetBase>();
			this.assetsByType.Add(key, value);
		}
	}

	/// <summary>
	/// Returns false for unknown names, and for assets that are neither IsLoaded nor IsDone.
	/// </summary>
	public bool IsCanLoadAsset(string name)
	{
		AssetBase asset = this.GetAsset(name);
		if (asset == null)
		{
			return false;
		}
		if (!asset.IsLoaded && !asset.IsDone)
		{
			return false;
		}
		return true;
	}

	public object LoadAsset(string name)
	{
		AssetBase asset = this.GetAsset(name);
		return this.LoadAsset(asset, name);
	}

	/// <summary>
	/// Returns null when asset is null. A bundle is loaded if needed and then asked for the named
	/// object inside it. Any other kind returns its LoadedObject and ignores name. A bundle-kind
	/// asset that is not a BundleAsset is logged and gives null.
	/// </summary>
	public object LoadAsset(AssetBase asset, string name)
	{
		object result = null;
		if (asset == null)
		{
			return result;
		}
		if (asset.Kind == AssetsType.AssetBundles)
		{
			BundleAsset bundleAsset = asset as BundleAsset;
			if (bundleAsset != null)
			{
				if (!bundleAsset.IsLoaded)
				{
					bundleAsset.Load();
				}
				return bundleAsset.LoadAsset(name);
			}
			Debug.LogError("Load bundle erro" + asset.AssetName);
			return result;
		}
		else
		{
			if (!asset.IsLoaded)
			{
				asset.Load();
			}
			return asset.LoadedObject;
		}
	}

	public void ProcessAssetFile(string fileName)
	{
		// Adds to the existing catalogue. Because AddAsset keeps the first entry, names registered
		// earlier win over this file's entries.
		List<AssetBase> assetFileRoot = DataReader.LoadMainFileData(fileName);
		this.RebuildAssetFile(assetFileRoot);
	}

	/// <summary>
	/// Looks the file up by name across both kinds. A file with no catalogue entry, or one stored
	/// at a different path than its LocalPath, is deleted.
	/// </summary>
	public void ProcessFile(FileInfo file)
	{
		string name = this.GetName(file.Name);
		AssetBase asset = this.GetAsset(name);
		if (asset == null)
		{
			this.DeleteLocalFile(file.FullName);
			return;
		}
		// A file whose full path differs from the expected path LocalPath counts as stale and is
		// deleted. The comparison is culture-sensitive CompareTo.
		if (asset.LocalPath.CompareTo(file.FullName) != 0)
		{
			this.DeleteLocalFile(file.FullName);
		}
	}

	private void RebuildAssetFile(List<AssetBase> assets)
	{
		for (int i = 0; i < assets.Count; i++)
		{
			this.AddAsset(assets[i]);
		}
	}

	/// <summary>
	/// Returns true with assets still null when the region was already recorded. A null or empty
	/// region list also returns true and records the region. Otherwise the list holds every
	/// catalogued asset of the region, loaded or not, and the result is false if any of them cannot
	/// be loaded yet.
	/// </summary>
	public bool RegionFileCheck(string region, out List<AssetBase> assets)
	{
		assets = null;
		bool result = true;
		if (!AssetManager.checkedRegions.ContainsKey(region))
		{
			List<string> regionList = DataManager.GetRegionList(region);
			if (regionList != null)
			{
				for (int i = 0; i < regionList.Count; i++)
				{
					// A name missing from the catalogue cannot be downloaded: it is reported and left
					// out, so the list holds no null and a region download can finish.
					AssetBase asset = this.GetAsset(regionList[i]);
					if (asset == null)
					{
						Debug.LogError("Region asset not in the catalogue: " + regionList[i]);
						continue;
					}
					if (!this.IsCanLoadAsset(regionList[i]))
					{
						result = false;
					}
					if (assets == null)
					{
						assets = new List<AssetBase>();
					}
					assets.Add(asset);
				}
			}
			if (result)
			{
				// Recorded only on success, so a region with missing files is checked again on
				// every call.
				AssetManager.checkedRegions.Add(region, 1);
			}
		}
		return result;
	}

	/// <summary>
	/// Downloads one fixed asset, and TestFinsih plays it when the download reports back.
	/// </summary>
	public void Test()
	{
		AssetBase asset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset("bgm_drivehunt");
		if (asset != null)
		{
			asset.DownLoad(null, new Action<AssetBase>(this.TestFinsih), true);
		}
	}

	public void TestDeleteFile(string name)
	{
		AssetBase asset = this.GetAsset(name);
		if (asset != null)
		{
			asset.DeleteLocalFile();
		}
	}

	private void TestFinsih(AssetBase asset)
	{
		asset.Load();
		AudioClip audioClip = asset.LoadAsset("bgm_drivehunt") as AudioClip;
		// Creates a new GameObject on each call, and it is not destroyed here.
		AudioSource audioSource = new GameObject().AddComponent<AudioSource>();
		audioSource.clip = audioClip;
		audioSource.Play();
	}

	private void Wait()
	{
	}

	/// <summary>
	/// CANCEL when any failure was a cancel, FAIL for other failures, SUCCEED when nothing failed.
	/// </summary>
	public enum PackDownLoadState
	{
		SUCCEED,
		FAIL,
		CANCEL
	}
}
