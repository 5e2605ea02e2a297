using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// 下载的资源文件信息
public class AssetBase
{
    /// <summary>
    /// action_0 is the start callback and action_1 the finish callback, both set by DownLoad.
    /// </summary>
    public Action<AssetBase> action_0;
    public Action<AssetBase> action_1;
    private bool decompressFinished;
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


    /// <summary>
    /// Downloads whose path extension contains this suffix are treated as archives for IsZipFile.
    /// </summary>
    public const string string_0 = "_zip";
    protected StringBuilder stringBuilder_0 = new StringBuilder(512);

    public AssetsType AssetsType_0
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

    public bool Boolean_0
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

    public bool Boolean_1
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

    public bool Boolean_2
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

    public bool Boolean_3
    {
        get
        {
            return this.isCanceled;
        }
        private set
        {
            this.isCanceled = value;
        }
    }

    /// <summary>
    /// True once a load has stored an object; loaders use it to skip a repeat Load.
    /// </summary>
    public virtual bool Boolean_4
    {
        get
        {
            return this.Object_0 != null;
        }
    }

    public virtual bool Boolean_5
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

    public virtual bool Boolean_6
    {
        get
        {
            return this.FileDownLoad_0 != null;
        }
    }

    public DownLoadManager.ErrorCode ErrorCode_0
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

    public FileDownLoad FileDownLoad_0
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

    public int Int32_0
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

    public int Int32_1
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

    public object Object_0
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
    /// when Boolean_5 is set; e.g. half downloaded gives 0.45.
    /// </summary>
    public float Single_0
    {
        get
        {
            if (this.Boolean_5)
            {
                return 1f;
            }
            if (this.Boolean_6)
            {
                return this.FileDownLoad_0.Single_0 * 0.9f;
            }
            return 0f;
        }
    }

    /// <summary>
    /// Bytes done on the same 90% scale, e.g. size 1000 at half download gives 450.
    /// </summary>
    public float Single_1
    {
        get
        {
            if (this.Boolean_5)
            {
                return (float)this.Int32_1;
            }
            if (this.Boolean_6)
            {
                return this.FileDownLoad_0.Single_0 * (float)this.Int32_1 * 0.9f;
            }
            return 0f;
        }
    }

    public string String_0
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

    public string String_1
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

    public string String_2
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

    public virtual string String_3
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

    public virtual string String_4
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

    public virtual string String_5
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

    public virtual Uri Uri_0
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
        if (!this.Boolean_3)
        {
            this.Boolean_3 = true;
            if (this.FileDownLoad_0 != null)
            {
                this.FileDownLoad_0.CancelDownLoad();
                this.FileDownLoad_0 = null;
            }
            if (this.fileDecompress != null)
            {
                this.fileDecompress.Cancel();
                this.fileDecompress = null;
            }
        }
    }

    /// <summary>
    /// With no expected hash, the check passes; a file that cannot be read fails it.
    /// </summary>
    public bool ConparisonMd5()
    {
        if (string.IsNullOrEmpty(this.String_2))
        {
            return true;
        }
        string Md5Hash = this.GetMd5Hash();
        if (string.IsNullOrEmpty(Md5Hash))
        {
            return false;
        }
        // GetMd5Hash writes lowercase hex, so the stored hash must also be lowercase to match.
        return Md5Hash.CompareTo(this.String_2) == 0;
    }

    /// <summary>
    /// Runs on the unpacking worker's thread: deletes the downloaded archive, then marks the unpack
    /// as finished even on failure; the main loop (DownLoadManager.StartDecompress) waits for that mark.
    /// </summary>
    public void DecompressFinish(bool success)
    {
        if (!success)
        {
            this.ErrorCode_0 = DownLoadManager.ErrorCode.Decompress;
        }
        File.Delete(this.String_4);
        this.fileDecompress = null;
        GC.Collect();
        this.Boolean_0 = true;
    }

    /// <summary>
    /// Keeps the file when Boolean_1 is set; the hidden flag is cleared first so the delete is not
    /// blocked on platforms that refuse hidden files.
    /// </summary>
    public void DeleteLocalFile()
    {
        if (!this.Boolean_1 && File.Exists(this.String_3))
        {
            FileAttributes attributes = File.GetAttributes(this.String_3);
            if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
            {
                attributes &= ~FileAttributes.Hidden;
                File.SetAttributes(this.String_3, attributes);
            }
            File.Delete(this.String_3);
        }
    }

    public virtual void DownLoad(Action<AssetBase> onStart, Action<AssetBase> onFinish, bool flag)
    {
        this.action_0 = onStart;
        this.action_1 = onFinish;

        SingletonDontDestoryUnity<DownLoadManager>.Instance.DownLoad(this,
            new Action<AssetBase>(this.OnStartDownLoad), new Action<AssetBase>(this.OnFinishDownLoad), flag);
    }

    public string GetMd5Hash()
    {
        try
        {
            // An open failure is caught below and yields null; the stream is not closed if hashing
            // throws.
            FileStream stream = new FileStream(this.String_3, FileMode.Open);
            byte[] buffer = new MD5CryptoServiceProvider().ComputeHash(stream);
            stream.Close();
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < buffer.Length; i++)
            {
                builder.Append(buffer[i].ToString("x2"));
            }
            return builder.ToString();
        }
        catch (Exception exception)
        {
            Debug.Log(exception.Message);
            return null;
        }
    }

    public virtual void Init()
    {
    }

    public bool IsZipFile()
    {
        return Path.GetExtension(this.String_4).Contains(string_0);
    }

    //同步加载，拿到 Asset
    public virtual bool Load()
    {
        return this.Boolean_4;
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
        this.OnFinishDownLoad(this);
    }

    /// <summary>
    /// The hash is checked before the finish callback, so the callback sees any MD5 error;
    /// afterwards the error and cancel flags are reset for the next attempt.
    /// </summary>
    public void OnFinishDownLoad(AssetBase asset)
    {
        // A failed or cancelled download keeps its error: a cancel is reported as one, not as MD5Erro.
        if (this.ErrorCode_0 == DownLoadManager.ErrorCode.OK && !this.ConparisonMd5())
        {
            asset.ErrorCode_0 = DownLoadManager.ErrorCode.MD5Erro;
        }
        if (this.FileDownLoad_0 != null)
        {
            this.FileDownLoad_0.Destory();
            this.FileDownLoad_0 = null;
        }
        if (this.action_1 != null)
        {
            this.action_1(asset);
        }
        if (this.ErrorCode_0 != DownLoadManager.ErrorCode.OK)
        {
            // A failed download removes its local file, unless Boolean_1 says to keep it.
            this.DeleteLocalFile();
        }
        this.Boolean_3 = false;
        this.ErrorCode_0 = DownLoadManager.ErrorCode.OK;
    }

    public void OnStartDownLoad()
    {
        if (this.action_0 != null)
        {
            this.action_0(this);
        }
    }

    public void OnStartDownLoad(AssetBase asset)
    {
        if (this.action_0 != null)
        {
            this.action_0(asset);
        }
    }

    /// <summary>
    /// Like Cancel, but it also sets the pause flag; both do nothing once canceled, and only
    /// OnFinishDownLoad clears that flag.
    /// </summary>
    public void PauseCancel()
    {
        if (!this.Boolean_3)
        {
            this.Boolean_2 = true;
            this.Boolean_3 = true;
            if (this.FileDownLoad_0 != null)
            {
                this.FileDownLoad_0.CancelDownLoad();
                this.FileDownLoad_0 = null;
            }
            if (this.fileDecompress != null)
            {
                this.fileDecompress.Cancel();
                this.fileDecompress = null;
            }
        }
    }

    /// <summary>
    /// Unpacks from the download path to the local path; DecompressFinish runs when it ends.
    /// </summary>
    public void StartDecompress()
    {
        this.Boolean_0 = false;
        this.fileDecompress = new FileDecompress(this.String_4, this.String_3, new Action<bool>(this.DecompressFinish));
        this.fileDecompress.Decompress();
    }

    public virtual void UnLoad(bool unloadAllLoadedObjects)
    {
    }
}
