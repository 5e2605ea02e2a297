// Stands in for the game's download server: serves the catalogue's bundles over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;

// Serves files/<path> at /<AssetManager.VersionFileBaseName>/<AssetManager.VersionStr>/<path> for every
// bundle the catalogue (Resources/Data/MainFile.txt) names; a "_zip" path is the file packed with the
// game's FileCompress when the server starts.
public sealed class CdnServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();

    private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

    public CdnServer(int port)
    {
        string cdn = typeof(CdnServer).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "CdnRoot").Value;
        foreach (string line in File.ReadAllLines(Path.Combine(cdn, "..", "..", "Resources", "Data", "MainFile.txt")).Skip(1))
        {
            string[] row = line.Split(',');
            if (row.Length < 2 || row[1].Trim() != "AssetBundles")
            {
                continue;
            }
            string path = row[0].Trim();
            string source = Path.Combine(cdn, "files", path.Replace(AssetBase.ZIP_SUFFIX, string.Empty));
            string url = "/" + AssetManager.VersionFileBaseName + "/" + AssetManager.VersionStr + "/" + path;
            if (!File.Exists(source))
            {
                Console.WriteLine("cdn: no source for " + path);
            }
            else if (path.EndsWith(AssetBase.ZIP_SUFFIX))
            {
                string packed = Path.GetTempFileName();
                new FileCompress(source, packed).CompressFileLZMA();
                files[url] = File.ReadAllBytes(packed);
                File.Delete(packed);
            }
            else
            {
                files[url] = File.ReadAllBytes(source);
            }
        }
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        new CdnServer(port);
        Console.WriteLine("cdn: serving on http://127.0.0.1:" + port + "/ (host option --cdn http://127.0.0.1:" + port + "/)");
        Thread.Sleep(Timeout.Infinite);
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                if (files.TryGetValue(Uri.UnescapeDataString(context.Request.Url.AbsolutePath), out byte[] body))
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
