using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

public class DownLoadManager : SingletonDontDestoryUnity<DownLoadManager>
{
	public enum ErrorCode:int
	{
		OK = 0,
		Failed = 1,
		Canceled = 2,
		Other = 3,
		MD5Erro =4,
		Decompress=5,
	}

	private object queueLock = new object();
	private object runningLock = new object();
	//是否可以同时下载多个资源
	private const int INT_CAN_DOWN_COUNT = 2;
	private bool canStart = true;
	private List<AssetBase> queue = new List<AssetBase>(20);
	private Dictionary<string, AssetBase> queuedByName = new Dictionary<string, AssetBase>(20);
	/// <summary>
	/// This holds the active downloads, which Update caps at 2.
	/// </summary>
	private Dictionary<string, AssetBase> runningByName = new Dictionary<string, AssetBase>(INT_CAN_DOWN_COUNT);
	private float resumeTime = 0f;
	private bool isAppActive = true;
	public static string TEST_DOWNLOAD_URL;
	
	static DownLoadManager()
	{
		DownLoadManager.TEST_DOWNLOAD_URL = "http://cdn.example/";
			// RegisterPrefix leaves a prefix that is already registered as it is.
			WebRequest.RegisterPrefix("http", new HttpRequestCreator());

        ServicePointManager.ServerCertificateValidationCallback = certificateCheck;
	
    }

    private static System.Net.Security.RemoteCertificateValidationCallback certificateCheck = (sender, certificate, chain, errors)=>{ return errors == SslPolicyErrors.None; };

	public void CancelAllDownload()
	{
		base.StopAllCoroutines();
		lock (this.queueLock)
		{
			this.queue.Clear();
			this.queuedByName.Clear();
		}
		lock (this.runningLock)
		{
			foreach (KeyValuePair<string, AssetBase> entry in this.runningByName)
			{
				entry.Value.Cancel();
			}
			this.runningByName.Clear();
		}
	}
	
	/// <summary>
	/// A running download is removed and cancelled. A queued one is only dequeued.
	/// </summary>
	public void CancelDownload(string assetName)
	{
		if (!string.IsNullOrEmpty(assetName))
		{
			AssetBase asset = null;
			if (this.runningByName.TryGetValue(assetName, out asset))
			{
				// The lookup happens outside the lock, so the entry may already be gone by the
				// time it is removed.
				Monitor.Enter(this.runningLock);
				try
				{
					this.runningByName.Remove(asset.AssetName);
				}
				finally
				{
					Monitor.Exit(this.runningLock);
				}
				asset.Cancel();
			}
			else if (this.queuedByName.TryGetValue(assetName, out asset))
			{
				lock (this.queueLock)
				{
					this.queue.Remove(asset);
					this.queuedByName.Remove(asset.AssetName);
				}
			}
		}
	}
	/// <summary>
	/// Ids already running are ignored. A queued id is moved to the front only when toFront is set,
	/// and its callbacks are not used.
	/// </summary>
	public void DownLoad(AssetBase asset, Action<AssetBase> onStart, Action<AssetBase> onFinish, bool toFront)
	{
		AssetBase existing = null;
		if (!this.runningByName.TryGetValue(asset.AssetName, out existing))
		{
			if (this.queuedByName.TryGetValue(asset.AssetName, out existing))
			{
				if (toFront)
				{
					lock (this.queueLock)
					{
						this.queue.Remove(existing);
						this.queue.Insert(0, existing);
					}
				}
			}
			else
			{
				lock (this.queueLock)
				{
					if (toFront)
					{
						this.queue.Insert(0, asset);
					}
					else
					{
						this.queue.Add(asset);
					}
					this.queuedByName.Add(asset.AssetName, asset);
				}
			}
		}
	}

	/// <summary>
	/// On Android a pause (paused true) pauses the running downloads; a resume delays restarts by
	/// 1 second through resumeTime.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		   
		if (Application.platform == RuntimePlatform.Android)
		{
			if (paused)
			{
				this.isAppActive = false;
				this.canStart = false;
				this.PauseDownload();
			}
			else
			{
				this.isAppActive = true;
				this.resumeTime = Time.realtimeSinceStartup + 1f;
				this.canStart = true;
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.CancelAllDownload();
	}

	/// <summary>
	/// A Decompress error is kept. Otherwise the result is OK, Canceled when IsCanceled is set, or
	/// Other when the downloader reports error text.
	/// </summary>
	public void OnFinishDownload(AssetBase asset)
	{
		if (asset.Error != ErrorCode.Decompress)
		{
			asset.Error = ErrorCode.OK;

			if (asset.IsCanceled)
			{
				asset.Error = ErrorCode.Canceled;
			}
			else if (!string.IsNullOrEmpty(asset.Downloader.Error))
			{
				asset.Error = ErrorCode.Other;
			}
		}
		Monitor.Enter(this.runningLock);
		try
		{
			this.runningByName.Remove(asset.AssetName);
		}
		finally
		{
			Monitor.Exit(this.runningLock);
		}
		asset.OnFinishDownLoad();
	}

	/// <summary>
	/// Both locks are taken in the same order as elsewhere: queueLock first, then runningLock. Paused
	/// items go to the queue front to resume first.
	/// </summary>
	public void PauseDownload()
	{
		Monitor.Enter(this.queueLock);
		Monitor.Enter(this.runningLock);
		try
		{
			foreach (KeyValuePair<string, AssetBase> entry in this.runningByName)
			{
				entry.Value.PauseCancel();
				this.queue.Insert(0, entry.Value);
				this.queuedByName.Add(entry.Value.AssetName, entry.Value);
			}
			this.runningByName.Clear();
		}
		finally
		{
			Monitor.Exit(this.runningLock);
			Monitor.Exit(this.queueLock);
		}
	}

	private void PauseStartDownload()
	{
		this.canStart = true;
	}

	private void SetScreenNeverSleep(bool neverSleep)
	{
		if (neverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		else
		{
			Screen.sleepTimeout = 60;
		}
	}

	private IEnumerator StartDecompress(AssetBase asset)
	{
		asset.StartDecompress();
		while (!asset.DecompressFinished)
		{
			yield return null;
		}
		this.OnFinishDownload(asset);
		yield break;
	}

	private IEnumerator StartDownLoad(AssetBase asset)
	{
		asset.Downloader = new FileDownLoad();
		asset.Downloader.DownLoadFile(asset.ResourcePath, asset.DownloadPath);
		//预加载
		asset.OnStartDownLoad();
		asset.IsPaused = false;
		this.canStart = true;
		// The loop polls until the download finishes. Decompression runs only for zip files that
		// succeeded and were not cancelled.
		while (asset.Downloader != null && asset.Downloader.IsDownloading)
		{
			yield return null;
		}
		if (!asset.IsCanceled && string.IsNullOrEmpty(asset.Downloader.Error) && asset.IsZipFile())
		{
			if (asset.IsZipFile())
			{
				base.StartCoroutine(this.StartDecompress(asset));
				yield break;
			}
		}
		this.OnFinishDownload(asset);
		yield break;
	}
	
	private void Update()
	{
		// The canStart check inside is always true here, so starting depends only on the resume
		// delay.
		if (this.queuedByName.Count > 0 && this.runningByName.Count < INT_CAN_DOWN_COUNT && this.canStart)
		{
			if (!this.canStart || this.resumeTime < Time.realtimeSinceStartup)
			{
				AssetBase assetBase = null;
				lock (this.queueLock)
				{
					assetBase = this.queue[0];
					this.queue.RemoveAt(0);
					this.queuedByName.Remove(assetBase.AssetName);
				}
				// Cancelled items are discarded once dequeued and never reported.
				if (assetBase != null && !assetBase.IsCanceled)
				{
					lock (this.runningLock)
					{
						this.runningByName.Add(assetBase.AssetName, assetBase);
					}
					base.StartCoroutine(this.StartDownLoad(assetBase));
				}
			}
		}
	}
}
