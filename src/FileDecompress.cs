/*
 * Decompresses an LZMA file from sourcePath into targetPath on a BackgroundWorker and reports the
 * result once through finishCallback. Decompress starts the worker, DoDecompress runs on it, and
 * DecompressFinish runs when it completes. success is the flag both handlers write; it starts true
 * and is only ever set to false. Cancel asks a running worker to stop, and DecompressFinish counts
 * that as failure.
 */
using System;
using System.ComponentModel;
using System.IO;
using SevenZip.Compression.LZMA;
using UnityEngine;

/// <summary>
/// Unpacks an LZMA file on a background thread and reports success through finishCallback when done.
/// </summary>
public class FileDecompress
{
    public Action<bool> finishCallback;

    private BackgroundWorker worker;

    private bool success = true;

    private float progress;

    private string sourcePath;

    private string targetPath;

    public FileDecompress(string source, string target)
    {
        sourcePath = source;
        targetPath = target;
        success = true;
        finishCallback = null;
    }

    public FileDecompress(string source, string target, Action<bool> onFinished)
    {
        success = true;
        sourcePath = source;
        targetPath = target;
        success = true;
        finishCallback = onFinished;
        Progress = 0f;
    }

    /// <summary>
    /// Does nothing before Decompress has been called or after the worker has finished.
    /// </summary>
    public void Cancel()
    {
        if (worker != null && worker.IsBusy)
        {
            worker.CancelAsync();
        }
    }

    public void Decompress()
    {
        // A fresh worker is made on each call, but success is not reset here, so an instance that
        // already failed reports false on later runs as well.
        worker = new BackgroundWorker();
        worker.DoWork += DoDecompress;
        worker.RunWorkerCompleted += DecompressFinish;
        worker.WorkerSupportsCancellation = true;
        worker.RunWorkerAsync();
    }

    public void DecompressFileLZMA()
    {
    }

    public void DecompressFinish(object sender, RunWorkerCompletedEventArgs e)
    {
        Debug.Log("DecompressFinish");
        // DoDecompress catches its own exceptions, so a failure there arrives through success
        // rather than through e.Error.
        if (e.Cancelled || e.Error != null)
        {
            success = false;
        }

        if (finishCallback != null)
        {
            finishCallback(success);
        }
    }

    public void DoDecompress(object sender, DoWorkEventArgs e)
    {
        try
        {
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            Decoder decoder = new Decoder();
            // The using declarations close both files when the decoder throws as well.
            using FileStream input = new FileStream(sourcePath, FileMode.Open);
            using FileStream output = new FileStream(targetPath, FileMode.Create);
            // The stream starts with 5 bytes of decoder properties, then an 8-byte uncompressed
            // size read in the machine's byte order, then the compressed data.
            byte[] properties = new byte[5];
            input.Read(properties, 0, 5);
            byte[] sizeBytes = new byte[8];
            input.Read(sizeBytes, 0, 8);
            long outSize = BitConverter.ToInt64(sizeBytes, 0);
            decoder.SetDecoderProperties(properties);
            decoder.Code(input, output, input.Length, outSize, null, backgroundWorker, e);
            output.Flush();
            output.Close();
            input.Close();
        }
        catch (Exception ex)
        {
            // Failure is only recorded here; DecompressFinish still runs and passes false to
            // finishCallback.
            success = false;
            Debug.Log("Decompress Erro!" + ex.Message);
        }
    }

    public float Progress
    {
        get
        {
            return progress;
        }
        set
        {
            progress = value;
        }
    }
}
