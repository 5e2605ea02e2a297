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

	private object object_0 = new object();
	private object object_1 = new object();
	//是否可以同时下载多个资源
	private const int INT_CAN_DOWN_COUNT = 2;
	private bool bool_0 = true;
	private List<AssetBase> list_0 = new List<AssetBase>(20);
	private Dictionary<string, AssetBase> dictionary_0 = new Dictionary<string, AssetBase>(20);
	/// <summary>
	/// This holds the active downloads, which Update caps at 2.
	/// </summary>
	private Dictionary<string, AssetBase> dictionary_1 = new Dictionary<string, AssetBase>(INT_CAN_DOWN_COUNT);
	private float float_0 = 0f;
	private bool bool_1 = true;
	public static string TEST_DOWNLOAD_URL;
	
	static DownLoadManager()
	{
		DownLoadManager.TEST_DOWNLOAD_URL = "http://cdn.example/";
			// RegisterPrefix leaves a prefix that is already registered as it is.
			WebRequest.RegisterPrefix("http", new HttpRequestCreator());

        ServicePointManager.ServerCertificateValidationCallback = remoteCertificateValidationCallback_0;
	
    }

    private static System.Net.Security.RemoteCertificateValidationCallback remoteCertificateValidationCallback_0 = (object_2, x509Certificate_0, x509Chain_0, sslPolicyErrors_0)=>{ return sslPolicyErrors_0 == SslPolicyErrors.None; };

	public void CancelAllDownload()
	{
		base.StopAllCoroutines();
		lock (this.object_0)
		{
			this.list_0.Clear();
			this.dictionary_0.Clear();
		}
		lock (this.object_1)
		{
			foreach (KeyValuePair<string, AssetBase> current in this.dictionary_1)
			{
				current.Value.Cancel();
			}
			this.dictionary_1.Clear();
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
			if (this.dictionary_1.TryGetValue(string_1, out value))
			{
				// The lookup happens outside the lock, so the entry may already be gone by the
				// time it is removed.
				Monitor.Enter(this.object_1);
				try
				{
					this.dictionary_1.Remove(value.String_0);
				}
				finally
				{
					Monitor.Exit(this.object_1);
				}
				value.Cancel();
			}
			else if (this.dictionary_0.TryGetValue(string_1, out value))
			{
				lock (this.object_0)
				{
					this.list_0.Remove(value);
					this.dictionary_0.Remove(value.String_0);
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
		if (!this.dictionary_1.TryGetValue(assetBase_0.String_0, out assetBase))
		{
			if (this.dictionary_0.TryGetValue(assetBase_0.String_0, out assetBase))
			{
				if (bool_2)
				{
					lock (this.object_0)
					{
						this.list_0.Remove(assetBase);
						this.list_0.Insert(0, assetBase);
					}
				}
			}
			else
			{
				lock (this.object_0)
				{
					if (bool_2)
					{
						this.list_0.Insert(0, assetBase_0);
					}
					else
					{
						this.list_0.Add(assetBase_0);
					}
					this.dictionary_0.Add(assetBase_0.String_0, assetBase_0);
				}
			}
		}
	}

	/// <summary>
	/// On Android a pause (bool_2 true) pauses the running downloads; a resume delays restarts by
	/// 1 second through float_0.
	/// </summary>
	private void OnApplicationPause(bool bool_2)
	{
		   
		if (Application.platform == RuntimePlatform.Android)
		{
			if (bool_2)
			{
				this.bool_1 = false;
				this.bool_0 = false;
				this.PauseDownload();
			}
			else
			{
				this.bool_1 = true;
				this.float_0 = Time.realtimeSinceStartup + 1f;
				this.bool_0 = true;
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.CancelAllDownload();
	}

	/// <summary>
	/// A Decompress error is kept. Otherwise the result is OK, Canceled when Boolean_3 is set, or
	/// Other when the downloader reports error text.
	/// </summary>
	public void OnFinishDownload(AssetBase assetBase_0)
	{
		if (assetBase_0.ErrorCode_0 != ErrorCode.Decompress)
		{
			assetBase_0.ErrorCode_0 = ErrorCode.OK;

			if (assetBase_0.Boolean_3)
			{
				assetBase_0.ErrorCode_0 = ErrorCode.Canceled;
			}
			else if (!string.IsNullOrEmpty(assetBase_0.FileDownLoad_0.String_0))
			{
				assetBase_0.ErrorCode_0 = ErrorCode.Other;
			}
		}
		Monitor.Enter(this.object_1);
		try
		{
			this.dictionary_1.Remove(assetBase_0.String_0);
		}
		finally
		{
			Monitor.Exit(this.object_1);
		}
		assetBase_0.OnFinishDownLoad();
	}

	/// <summary>
	/// Both locks are taken in the same order as elsewhere: object_0 first, then object_1. Paused
	/// items go to the queue front to resume first.
	/// </summary>
	public void PauseDownload()
	{
		Monitor.Enter(this.object_0);
		Monitor.Enter(this.object_1);
		try
		{
			foreach (KeyValuePair<string, AssetBase> current in this.dictionary_1)
			{
				current.Value.PauseCancel();
				this.list_0.Insert(0, current.Value);
				this.dictionary_0.Add(current.Value.String_0, current.Value);
			}
			this.dictionary_1.Clear();
		}
		finally
		{
			Monitor.Exit(this.object_1);
			Monitor.Exit(this.object_0);
		}
	}

	private void PauseStartDownload()
	{
		this.bool_0 = true;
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
		while (!assetBase_0.Boolean_0)
		{
			yield return null;
		}
		this.OnFinishDownload(assetBase_0);
		yield break;
	}

	private IEnumerator StartDownLoad(AssetBase assetBase_0)
	{
		assetBase_0.FileDownLoad_0 = new FileDownLoad();
		assetBase_0.FileDownLoad_0.DownLoadFile(assetBase_0.String_5, assetBase_0.String_4);
		//预加载
		assetBase_0.OnStartDownLoad();
		assetBase_0.Boolean_2 = false;
		this.bool_0 = true;
		// The loop polls until the download finishes. Decompression runs only for zip files that
		// succeeded and were not cancelled.
		while (assetBase_0.FileDownLoad_0 != null && assetBase_0.FileDownLoad_0.Boolean_0)
		{
			yield return null;
		}
		if (!assetBase_0.Boolean_3 && string.IsNullOrEmpty(assetBase_0.FileDownLoad_0.String_0) && assetBase_0.IsZipFile())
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
		// The bool_0 check inside is always true here, so starting depends only on the resume
		// delay.
		if (this.dictionary_0.Count > 0 && this.dictionary_1.Count < 2 && this.bool_0)
		{
			if (!this.bool_0 || this.float_0 < Time.realtimeSinceStartup)
			{
				AssetBase assetBase = null;
				lock (this.object_0)
				{
					assetBase = this.list_0[0];
					this.list_0.RemoveAt(0);
					this.dictionary_0.Remove(assetBase.String_0);
				}
				// Cancelled items are discarded once dequeued and never reported.
				if (assetBase != null && !assetBase.Boolean_3)
				{
					lock (this.object_1)
					{
						this.dictionary_1.Add(assetBase.String_0, assetBase);
					}
					base.StartCoroutine(this.StartDownLoad(assetBase));
				}
			}
		}
	}
}
