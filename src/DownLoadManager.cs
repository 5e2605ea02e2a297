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

    private static System.Net.Security.RemoteCertificateValidationCallback certificateCheck = (object_2, x509Certificate_0, x509Chain_0, sslPolicyErrors_0)=>{ return sslPolicyErrors_0 == SslPolicyErrors.None; };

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
			foreach (KeyValuePair<string, AssetBase> current in this.runningByName)
			{
				current.Value.Cancel();
			}
			this.runningByName.Clear();
		}
	}
	
	/// <summary>
	/// A running download is removed and cancelled. A queued one is only dequeued.
	/// </summary>
	public void CancelDownload(string string_1)
	{
		if (!string.IsNullOrEmpty(string_1))
		{
			AssetBase value = null;
			if (this.runningByName.TryGetValue(string_1, out value))
			{
				// The lookup happens outside the lock, so the entry may already be gone by the
				// time it is removed.
				Monitor.Enter(this.runningLock);
				try
				{
					this.runningByName.Remove(value.AssetName);
				}
				finally
				{
					Monitor.Exit(this.runningLock);
				}
				value.Cancel();
			}
			else if (this.queuedByName.TryGetValue(string_1, out value))
			{
				lock (this.queueLock)
				{
					this.queue.Remove(value);
					this.queuedByName.Remove(value.AssetName);
				}
			}
		}
	}
	/// <summary>
	/// Ids already running are ignored. A queued id is moved to the front only when bool_2 is set,
	/// and its callbacks are not used.
	/// </summary>
	public void DownLoad(AssetBase assetBase_0, Action<AssetBase> action_0, Action<AssetBase> action_1, bool bool_2)
	{
		AssetBase assetBase = null;
		if (!this.runningByName.TryGetValue(assetBase_0.AssetName, out assetBase))
		{
			if (this.queuedByName.TryGetValue(assetBase_0.AssetName, out assetBase))
			{
				if (bool_2)
				{
					lock (this.queueLock)
					{
						this.queue.Remove(assetBase);
						this.queue.Insert(0, assetBase);
					}
				}
			}
			else
			{
				lock (this.queueLock)
				{
					if (bool_2)
					{
						this.queue.Insert(0, assetBase_0);
					}
					else
					{
						this.queue.Add(assetBase_0);
					}
					this.queuedByName.Add(assetBase_0.AssetName, assetBase_0);
				}
			}
		}
	}

	/// <summary>
	/// On Android a pause (bool_2 true) pauses the running downloads; a resume delays restarts by
	/// 1 second through resumeTime.
	/// </summary>
	private void OnApplicationPause(bool bool_2)
	{
		   
		if (Application.platform == RuntimePlatform.Android)
		{
			if (bool_2)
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
	public void OnFinishDownload(AssetBase assetBase_0)
	{
		if (assetBase_0.Error != ErrorCode.Decompress)
		{
			assetBase_0.Error = ErrorCode.OK;

			if (assetBase_0.IsCanceled)
			{
				assetBase_0.Error = ErrorCode.Canceled;
			}
			else if (!string.IsNullOrEmpty(assetBase_0.Downloader.Error))
			{
				assetBase_0.Error = ErrorCode.Other;
			}
		}
		Monitor.Enter(this.runningLock);
		try
		{
			this.runningByName.Remove(assetBase_0.AssetName);
		}
		finally
		{
			Monitor.Exit(this.runningLock);
		}
		assetBase_0.OnFinishDownLoad();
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
			foreach (KeyValuePair<string, AssetBase> current in this.runningByName)
			{
				current.Value.PauseCancel();
				this.queue.Insert(0, current.Value);
				this.queuedByName.Add(current.Value.AssetName, current.Value);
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

	private void SetScreenNeverSleep(bool bool_2)
	{
		if (bool_2)
		{
			// -1 equals SleepTimeout.NeverSleep.
			Screen.sleepTimeout = -1;
		}
		else
		{
			Screen.sleepTimeout = 60;
		}
	}

	private IEnumerator StartDecompress(AssetBase assetBase_0)
	{
		assetBase_0.StartDecompress();
		while (!assetBase_0.DecompressFinished)
		{
			yield return null;
		}
		this.OnFinishDownload(assetBase_0);
		yield break;
	}

	private IEnumerator StartDownLoad(AssetBase assetBase_0)
	{
		assetBase_0.Downloader = new FileDownLoad();
		assetBase_0.Downloader.DownLoadFile(assetBase_0.ResourcePath, assetBase_0.DownloadPath);
		//预加载
		assetBase_0.OnStartDownLoad();
		assetBase_0.IsPaused = false;
		this.canStart = true;
		// The loop polls until the download finishes. Decompression runs only for zip files that
		// succeeded and were not cancelled.
		while (assetBase_0.Downloader != null && assetBase_0.Downloader.IsDownloading)
		{
			yield return null;
		}
		if (!assetBase_0.IsCanceled && string.IsNullOrEmpty(assetBase_0.Downloader.Error) && assetBase_0.IsZipFile())
		{
			if (assetBase_0.IsZipFile())
			{
				base.StartCoroutine(this.StartDecompress(assetBase_0));
				yield break;
			}
		}
		this.OnFinishDownload(assetBase_0);
		yield break;
	}
	
	private void Update()
	{
		// The canStart check inside is always true here, so starting depends only on the resume
		// delay.
		if (this.queuedByName.Count > 0 && this.runningByName.Count < 2 && this.canStart)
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
