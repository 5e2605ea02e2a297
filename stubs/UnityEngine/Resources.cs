// Stands in for Unity's Resources, TextAsset, AssetBundle and WWW: files under <ProjectRoot>/Resources and bundle files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes => (byte[])data.Clone();
        public string text => Encoding.UTF8.GetString(data);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Reset() { cache.Clear(); Shader.Reset(); }

        public static Object Load(string path) => Load(path, typeof(Object));

        // A .view is a prefab (held outside the scene), another file a TextAsset; art types are blank
        // placeholders named after the path, file or not. A missing prefab or TextAsset is null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            string file = Find(path, typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object));
            Object result;
            if (file != null && file.EndsWith(".view") && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject prefab = Prefab(ViewLoader.Load(file, null), file);
                result = typeof(Component).IsAssignableFrom(type) ? prefab?.GetComponent(type) : prefab;
            }
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) result = null;
            else if (type == typeof(Object) && file != null && ArtType(file) != null) result = Placeholder(ArtType(file), path);
            else if (type == typeof(Object) || type == typeof(TextAsset))
                result = file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            else result = Placeholder(type, path);
            if (result != null) cache[key] = result;
            return result;
        }

        /// <summary>
        /// This does nothing here, while Unity frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// The operation is already done when it is returned here, while Unity's unloading finishes
        /// over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

        internal static GameObject Prefab(List<GameObject> roots, string source)
        {
            if (roots.Count != 1) Debug.LogError($"{source}: a prefab needs exactly one root object");
            return roots.FirstOrDefault();
        }

        internal static Object Placeholder(Type type, string path)
        {
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = Path.GetFileName(path);
            return o;
        }

        internal static Type ArtType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return typeof(Texture);
                case ".wav": case ".mp3": case ".ogg": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                case ".shader": return typeof(Shader);
                default: return null;
            }
        }

        static string Find(string path, bool preferView)
        {
            string dir = Path.Combine(EngineLoop.ProjectRoot ?? ".", "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            var files = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).ToList();
            if (files.Count == 0) files = Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)).ToList();
            return files.OrderBy(f => f.EndsWith(".view") == preferView ? 0 : 1).FirstOrDefault();
        }
    }

    /* Bundle file format (the stand-in for Unity's AssetBundle files): UTF-8 text made of entries. Each entry
       begins with a line "=== <entryName> [<TypeName>]" (quote a name that has spaces; the type is optional and
       may keep its brackets, as the map bundles write it). The lines up to the
       next "===" line are either a view (the entry is a prefab GameObject, built on first load and held
       outside the scene) or nothing (a blank placeholder asset named entryName, of TypeName, e.g. AudioClip or
       Texture, else of the type its extension names, else a plain Object). LoadAsset matches the entry name
       with or without its extension. */
    public class AssetBundle : Object
    {
        sealed class Entry { public string name, typeName; public List<string> lines = new List<string>(); public Object asset; }
        readonly List<Entry> entries = new List<Entry>();
        string file;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError($"Unable to open archive file: {path}"); return null; }
            var bundle = new AssetBundle { file = path, name = Path.GetFileNameWithoutExtension(path) };
            foreach (string raw in File.ReadAllLines(path))
            {
                if (raw.StartsWith("=== "))
                {
                    string head = raw.Substring(4).Trim(), type = null;
                    string name = head;
                    if (head.StartsWith("\"")) { int end = head.IndexOf('"', 1); name = head.Substring(1, end - 1); type = head.Substring(end + 1).Trim(); }
                    else { int sp = head.IndexOf(' '); if (sp > 0) { name = head.Substring(0, sp); type = head.Substring(sp + 1).Trim(); } }
                    bundle.entries.Add(new Entry { name = name, typeName = string.IsNullOrEmpty(type) ? null : type });
                }
                else if (bundle.entries.Count > 0) bundle.entries[bundle.entries.Count - 1].lines.Add(raw);
                else if (raw.Trim().Length > 0) { Debug.LogError($"{path} is not a bundle file"); return null; }
            }
            return bundle;
        }

        Entry Find(string name) =>
            entries.FirstOrDefault(e => e.name == name) ?? entries.FirstOrDefault(e => Path.GetFileNameWithoutExtension(e.name) == Path.GetFileNameWithoutExtension(name ?? ""));

        public Object LoadAsset(string name)
        {
            Entry e = Find(name);
            if (e == null || isDead) return null;
            bool isView = e.lines.Any(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#"));
            if (isView)
            {
                if (!(e.asset is GameObject)) e.asset = Resources.Prefab(ViewLoader.Parse(e.lines, file + ":" + e.name), file + ":" + e.name);
                var prefab = (GameObject)e.asset;
                return prefab;
            }
            Type t = (e.typeName != null ? ViewLoader.FindAssetType(e.typeName.Trim('[', ']')) : Resources.ArtType(e.name)) ?? typeof(Object);
            if (e.asset == null || !t.IsInstanceOfType(e.asset)) e.asset = Resources.Placeholder(t, e.name);
            return e.asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Entry e in entries) if (e.asset != null) EngineLoop.DestroyNow(e.asset);
            entries.Clear();
        }
    }

    // Only files: the url is a path (a "file://" prefix is dropped).
    public class WWW
    {
        readonly string path;
        AssetBundle bundle;
        public WWW(string url)
        {
            path = url.StartsWith("file://") ? url.Substring(7) : url;
            error = File.Exists(path) ? null : $"Couldn't open file {path}";
        }
        public string error { get; }
        public AssetBundle assetBundle => error != null ? null : bundle ?? (bundle = AssetBundle.LoadFromFile(path));
    }
}
