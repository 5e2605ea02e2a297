using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using UnityEngine;

/// <summary>
/// Downloads one URL to a file on a background worker, reading 1 KB at a time and exposing progress
/// as 0..1.
/// </summary>
public class FileDownLoad
{
    private Action onFinished;

    private BackgroundWorker worker;

    private bool isDownloading;

    private float progress;

    private const int DefaultTimeout = 30000;

    private int timeout = 30000;

    private long totalBytes;

    private string url;

    private string savePath;

    private string error;

    private WebRequest request;


    public FileDownLoad()
    {
        IsDownloading = false;
        Error = string.Empty;
        Progress = 0f;
        // -1 marks the total size as unknown until the response headers arrive.
        TotalBytes = -1L;
    }

    public void CancelDownLoad()
    {
        if (IsDownloading)
        {
            IsDownloading = false;
            if (worker != null && worker.IsBusy)
            {
                worker.CancelAsync();
                // Its progress and finish no longer reach this object, which may already run the
                // next download.
                worker.ProgressChanged -= DownLoadProgressChanged;
                worker.RunWorkerCompleted -= DownLoadFinish;
            }

            request = null;
            // This only drops the worker reference; a read already in progress keeps running until
            // its next cancellation check.
            Destory();
        }

        Progress = 0f;
    }

    public void Destory()
    {
        worker = null;
    }

    public void DoDownLoadWork(object sender, DoWorkEventArgs e)
    {
        BackgroundWorker backgroundWorker = sender as BackgroundWorker;
        // A cancelled worker can still run beside the next download on this object, so the
        // response, buffer and byte count of a run are its own locals.
        WebResponse response = null;
        byte[] buffer = new byte[1024];
        long downloadedBytes = 0L;
        try
        {
            request = WebRequest.Create(url);
            request.Timeout = timeout;
            response = request.GetResponse();
            Stream responseStream = response.GetResponseStream();
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(savePath, FileMode.Create);
                // ContentLength is -1 when the server sends no length; the body is then read to its
                // end.
                TotalBytes = response.ContentLength;
                // The loop also ends on a zero-length read, so a body shorter than announced does
                // not hang.
                while (TotalBytes < 0 || downloadedBytes < TotalBytes)
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        // Returning from inside the try still runs the finally block below, so the
                        // streams are closed on cancel as well.
                        e.Cancel = true;
                        return;
                    }

                    int read = responseStream.Read(buffer, 0, 1024);
                    if (read <= 0)
                    {
                        break;
                    }

                    downloadedBytes += read;
                    fileStream.Write(buffer, 0, read);
                    int percentProgress = 0;
                    if (downloadedBytes > 0 && TotalBytes > 0)
                    {
                        // Float math keeps large sizes from overflowing; for example 512 of 2048
                        // bytes gives 25.
                        percentProgress = (int) ((float) downloadedBytes / TotalBytes * 100f);
                    }

                    backgroundWorker.ReportProgress(percentProgress);
                }
            }
            finally
            {
                fileStream?.Close();
                responseStream.Close();
                response.Close();
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
            // Errors are only recorded here; DownLoadFinish runs as usual, so callers must check
            // Error to tell failure from success. A cancelled run leaves it to the next one.
            if (!backgroundWorker.CancellationPending)
            {
                Error = ex.ToString();
            }
        }
    }

    public void DownLoadFile(string fileUrl, string filePath)
    {
        DownLoadFile(fileUrl, filePath, DefaultTimeout);
    }

    public void DownLoadFile(string fileUrl, string filePath, int timeoutMilliseconds)
    {
        // Only one download runs at a time; further calls are ignored until the current one
        // finishes or is cancelled.
        if (IsDownloading)
        {
            return;
        }

        url = fileUrl;
        // The target folder is created first so that FileMode.Create does not fail on a missing
        // directory.
        if (!Directory.Exists(Path.GetDirectoryName(filePath)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
        }

        Debug.Log("DownLoadFile");
        savePath = filePath;
        timeout = timeoutMilliseconds;
        // The error text is reset so an earlier transfer's failure does not count toward the new
        // one's result; each run counts its bytes itself (DoDownLoadWork).
        Error = string.Empty;
        worker = new BackgroundWorker();
        IsDownloading = true;
        worker.DoWork += DoDownLoadWork;
        worker.ProgressChanged += DownLoadProgressChanged;
        worker.RunWorkerCompleted += DownLoadFinish;
        worker.WorkerReportsProgress = true;
        worker.WorkerSupportsCancellation = true;
        worker.RunWorkerAsync();
    }

    public void DownLoadFinish(object sender, RunWorkerCompletedEventArgs e)
    {
        Debug.Log("DownLoad Ok!!!!");
        if (onFinished != null)
        {
            onFinished();
        }

        IsDownloading = false;
    }

    public void DownLoadProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // Converts the worker's 0..100 percent into the 0..1 range; for example 25 becomes 0.25.
        Progress = e.ProgressPercentage * 0.01f;
    }

    public bool IsDownloading
    {
        get { return isDownloading; }
        private set { isDownloading = value; }
    }

    public long TotalBytes
    {
        get { return totalBytes; }
        private set { totalBytes = value; }
    }

    public float Progress
    {
        get { return progress; }
        private set { progress = value; }
    }

    public string Error
    {
        get { return error; }
        set { error = value; }
    }
}
