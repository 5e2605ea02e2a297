/*
 * Tracks one downloadable resource: its name, paths, expected MD5 and size, and the state of its
 * download, unpacking and loaded object. DownLoad stores the caller's start and finish callbacks
 * and queues the asset with DownLoadManager. It passes its own OnStartDownLoad and
 * OnFinishDownLoad, so it can check the MD5, drop the downloader and clean up around the caller's
 * callback. Archives whose extension contains "_zip" are unpacked by StartDecompress on a
 * FileDecompress worker, which reports back through DecompressFinish. The base Load, LoadAsset and
 * UnLoad load nothing; subclasses supply the real loading.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// 下载的资源文件信息
public class AssetBase
{
    /// <summary>
    /// startCallback is the start callback and finishCallback the finish callback, both set by DownLoad.
    /// </summary>
    public Action<AssetBase> startCallback;
    public Action<AssetBase> finishCallback;
    /// <summary>
    /// Set false by StartDecompress and true only at the very end of DecompressFinish.
    /// </summary>
    private bool decompressFinished;
    /// <summary>
    /// When true, DeleteLocalFile keeps the file even after a failed download.
    /// </summary>
    private bool keepLocalFile;
    private bool isDone;
    private bool isPaused;
    private bool isCanceled;
    private DownLoadManager.ErrorCode errorCode;
    private FileDecompress fileDecompress;
    private FileDownLoad fileDownLoad;
    private int number;
    private int size;
    private object loadedObject;
    private string assetName;
    private string assetPath;
    private string md5;
    private string localPath;
    private string downloadPath;
    private string resourcePath;
    private Uri uri;
    private AssetsType assetsType;


    public const string ZIP_SUFFIX = "_zip";
    protected StringBuilder pathBuilder = new StringBuilder(512);

    public AssetsType Kind
    {
        get
        {
            return this.assetsType;
        }
        set
        {
            this.assetsType = value;
        }
    }

    public bool DecompressFinished
    {
        get
        {
            return this.decompressFinished;
        }
        set
        {
            this.decompressFinished = value;
        }
    }

    public bool KeepLocalFile
    {
        get
        {
            return this.keepLocalFile;
        }
        set
        {
            this.keepLocalFile = value;
        }
    }

    public bool IsPaused
    {
        get
        {
            return this.isPaused;
        }
        set
        {
            this.isPaused = value;
        }
    }

    public bool IsCanceled
    {
        get
        {
            return this.isCanceled;
        }
        // Only Cancel and PauseCancel set it and only OnFinishDownLoad clears it, so a second
        // cancel before the finish callback does nothing.
        private set
        {
            this.isCanceled = value;
        }
    }

    /// <summary>
    /// Loaded means LoadedObject is non-null. The base Load only reports this, so a subclass must
    /// set LoadedObject.
    /// </summary>
    public virtual bool IsLoaded
    {
        get
        {
            return this.LoadedObject != null;
        }
    }

    public virtual bool IsDone
    {
        get
        {
            return this.isDone;
        }
        set
        {
            this.isDone = value;
        }
    }

    /// <summary>
    /// True while a FileDownLoad is attached; Cancel, PauseCancel and OnFinishDownLoad detach it.
    /// </summary>
    public virtual bool IsDownloading
    {
        get
        {
            return this.Downloader != null;
        }
    }

    public DownLoadManager.ErrorCode Error
    {
        get
        {
            return this.errorCode;
        }
        set
        {
            this.errorCode = value;
        }
    }

    public FileDownLoad Downloader
    {
        get
        {
            return this.fileDownLoad;
        }
        set
        {
            this.fileDownLoad = value;
        }
    }

    public int FolderNumber
    {
        get
        {
            return this.number;
        }
        set
        {
            this.number = value;
        }
    }

    public int Size
    {
        get
        {
            return this.size;
        }
        set
        {
            this.size = value;
        }
    }

    public object LoadedObject
    {
        get
        {
            return this.loadedObject;
        }
        set
        {
            this.loadedObject = value;
        }
    }

    /// <summary>
    /// Download progress from 0 to 1; the download counts for only 90%, with the last 10% reached
    /// when IsDone is set; e.g. half downloaded gives 0.45.
    /// </summary>
    public float Progress
    {
        get
        {
            if (this.IsDone)
            {
                return 1f;
            }
            if (this.IsDownloading)
            {
                return this.Downloader.Progress * 0.9f;
            }
            return 0f;
        }
    }

    /// <summary>
    /// Estimated bytes so far, scaled by the same 0.9 as Progress. Size 1000 half downloaded gives
    /// 450; once IsDone is set it gives the full Size.
    /// </summary>
    public float DownloadedSize
    {
        get
        {
            if (this.IsDone)
            {
                return this.Size;
            }
            if (this.IsDownloading)
            {
                return this.Downloader.Progress * this.Size * 0.9f;
            }
            return 0f;
        }
    }

    public string AssetName
    {
        get
        {
            return this.assetName;
        }
        set
        {
            this.assetName = value;
        }
    }

    public string AssetPath
    {
        get
        {
            return this.assetPath;
        }
        set
        {
            this.assetPath = value;
        }
    }

    public string Md5
    {
        get
        {
            return this.md5;
        }
        set
        {
            this.md5 = value;
        }
    }

    public virtual string LocalPath
    {
        get
        {
            return this.localPath;
        }
        set
        {
            this.localPath = value;
        }
    }

    public virtual string DownloadPath
    {
        get
        {
            return this.downloadPath;
        }
        set
        {
            this.downloadPath = value;
        }
    }

    public virtual string ResourcePath
    {
        get
        {
            return this.resourcePath;
        }
        set
        {
            this.resourcePath = value;
        }
    }

    public virtual Uri LocalUri
    {
        get
        {
            return this.uri;
        }
        set
        {
            this.uri = value;
        }
    }

    //强制停止
    public void Cancel()
    {
        // Stops any running download and unpacking and drops both workers. IsCanceled stays set
        // until OnFinishDownLoad resets it.
        if (!this.IsCanceled)
        {
            this.IsCanceled = true;
            if (this.Downloader != null)
            {
                this.Downloader.CancelDownLoad();
                this.Downloader = null;
            }
            if (this.fileDecompress != null)
            {
                this.fileDecompress.Cancel();
                this.fileDecompress = null;
            }
        }
    }

    public bool ConparisonMd5()
    {
        // An asset with no expected MD5 always passes; a file that cannot be hashed fails.
        if (string.IsNullOrEmpty(this.Md5))
        {
            return true;
        }
        string hash = this.GetMd5Hash();
        if (string.IsNullOrEmpty(hash))
        {
            return false;
        }
        // GetMd5Hash yields 32 lowercase hex digits, so Md5 must be stored in that form to match.
        return hash.CompareTo(this.Md5) == 0;
    }

    /// <summary>
    /// Runs on the unpacking worker's thread: deletes the downloaded archive, then marks the unpack
    /// as finished even on failure; the main loop (DownLoadManager.StartDecompress) waits for that mark.
    /// </summary>
    public void DecompressFinish(bool success)
    {
        if (!success)
        {
            this.Error = DownLoadManager.ErrorCode.Decompress;
        }
        File.Delete(this.DownloadPath);
        this.fileDecompress = null;
        GC.Collect();
        this.DecompressFinished = true;
    }

    /// <summary>
    /// Keeps the file when KeepLocalFile is set; the hidden flag is cleared first so the delete is not
    /// blocked on platforms that refuse hidden files.
    /// </summary>
    public void DeleteLocalFile()
    {
        if (!this.KeepLocalFile && File.Exists(this.LocalPath))
        {
            FileAttributes attributes = File.GetAttributes(this.LocalPath);
            if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
            {
                attributes &= ~FileAttributes.Hidden;
                File.SetAttributes(this.LocalPath, attributes);
            }
            File.Delete(this.LocalPath);
        }
    }

    /// <summary>
    /// toFront is passed through to DownLoadManager. The callbacks given here replace any earlier
    /// ones.
    /// </summary>
    public virtual void DownLoad(Action<AssetBase> onStart, Action<AssetBase> onFinish, bool toFront)
    {
        this.startCallback = onStart;
        this.finishCallback = onFinish;

        SingletonDontDestoryUnity<DownLoadManager>.Instance.DownLoad(this,
            new Action<AssetBase>(this.OnStartDownLoad), new Action<AssetBase>(this.OnFinishDownLoad), toFront);
    }

    public string GetMd5Hash()
    {
        try
        {
            FileStream stream = new FileStream(this.LocalPath, FileMode.Open);
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(stream);
            stream.Close();
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // Each hash byte becomes two lowercase hex digits, so byte 10 becomes "0a".
                builder.Append(hash[i].ToString("x2"));
            }
            return builder.ToString();
        }
        catch (Exception exception)
        {
            // A missing or unreadable file is logged and gives null, which ConparisonMd5 treats as
            // a mismatch.
            Debug.Log(exception.Message);
            return null;
        }
    }

    public virtual void Init()
    {
    }

    public bool IsZipFile()
    {
        // GetExtension keeps the dot, so "model.unity3d_zip" gives ".unity3d_zip" and counts as an
        // archive.
        return Path.GetExtension(this.DownloadPath).Contains(ZIP_SUFFIX);
    }

    //同步加载，拿到 Asset
    public virtual bool Load()
    {
        return this.IsLoaded;
    }

    public virtual object LoadAsset()
    {
        return null;
    }

    public virtual object LoadAsset(string name)
    {
        return null;
    }

    public void OnFinishDownLoad()
    {
        // Forwards to the other overload with this asset.
        this.OnFinishDownLoad(this);
    }

    public void OnFinishDownLoad(AssetBase asset)
    {
        // A failed or cancelled download keeps its error: a cancel is reported as one, not as MD5Erro.
        if (this.Error == DownLoadManager.ErrorCode.OK && !this.ConparisonMd5())
        {
            asset.Error = DownLoadManager.ErrorCode.MD5Erro;
        }
        // The downloader is destroyed before the caller's callback, so inside that callback
        // IsDownloading is false and Progress reads 0 unless IsDone was set.
        if (this.Downloader != null)
        {
            this.Downloader.Destory();
            this.Downloader = null;
        }
        if (this.finishCallback != null)
        {
            this.finishCallback(asset);
        }
        if (this.Error != DownLoadManager.ErrorCode.OK)
        {
            // A failed download removes its local file, unless KeepLocalFile says to keep it.
            this.DeleteLocalFile();
        }
        // The flags are reset only after the callback and cleanup, so the callback still sees the
        // error, and the asset can then be queued again.
        this.IsCanceled = false;
        this.Error = DownLoadManager.ErrorCode.OK;
    }

    public void OnStartDownLoad()
    {
        // Both start overloads hand the caller's start callback an asset: this one here, the given
        // one below.
        if (this.startCallback != null)
        {
            this.startCallback(this);
        }
    }

    public void OnStartDownLoad(AssetBase asset)
    {
        if (this.startCallback != null)
        {
            this.startCallback(asset);
        }
    }

    public void PauseCancel()
    {
        if (!this.IsCanceled)
        {
            // Like Cancel, but also sets IsPaused, which no method of this class clears.
            this.IsPaused = true;
            this.IsCanceled = true;
            if (this.Downloader != null)
            {
                this.Downloader.CancelDownLoad();
                this.Downloader = null;
            }
            if (this.fileDecompress != null)
            {
                this.fileDecompress.Cancel();
                this.fileDecompress = null;
            }
        }
    }

    public void StartDecompress()
    {
        this.DecompressFinished = false;
        // DecompressFinish is the completion callback; the archive at DownloadPath is unpacked to
        // LocalPath.
        this.fileDecompress = new FileDecompress(this.DownloadPath, this.LocalPath, new Action<bool>(this.DecompressFinish));
        this.fileDecompress.Decompress();
    }

    public virtual void UnLoad(bool unloadAllLoadedObjects)
    {
    }
}
