// Stands in for Unity's audio and rendering: placeholders that keep the values set (no sound, no pixels).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AudioRolloffMode { Linear = 1 }

    public class AudioClip : Object
    {
        internal float clipLength = 1f;
        public float length => clipLength;
    }

    // isPlaying runs from Play (or PlayOneShot) until the clip's length has passed on the unscaled clock, or until Stop.
    public class AudioSource : Behaviour
    {
        [NonSerialized] float startedAt = -1f, oneShotEnd;
        [NonSerialized] bool paused;
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spread;
        public bool loop, playOnAwake = true;
        public AudioRolloffMode rolloffMode;

        public bool isPlaying => !paused && (Time.realtimeSinceStartup < oneShotEnd
            || startedAt >= 0f && (loop || clip == null || Time.realtimeSinceStartup - startedAt < clip.length));
        public void Play() { startedAt = Time.realtimeSinceStartup; paused = false; }
        public void Stop() { startedAt = -1f; oneShotEnd = 0f; paused = false; }
        public void Pause() => paused = true;
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale is ignored; only the clip's length is kept, to extend isPlaying.
            if (clip != null) oneShotEnd = Math.Max(oneShotEnd, Time.realtimeSinceStartup + clip.length);
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        internal static void Reset() => found.Clear();
        /// <summary>
        /// A shader is created and cached for any name, unlike Unity, which returns null when no
        /// shader of that name is found.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
            return s;
        }
        /// <summary>
        /// Both global setters drop their values, so nothing set here can be read back.
        /// </summary>
        public static void SetGlobalColor(string propertyName, Color color) { }
        public static void SetGlobalFloat(string propertyName, float value) { }
    }

    public class Texture : Object
    {
        public int width { get; internal set; } = 1;
        public int height { get; internal set; } = 1;
    }

    public class RenderTexture : Texture
    {
        public RenderTextureFormat format;
        public bool useMipMap;
        /// <summary>
        /// The depth argument is ignored.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        RenderTexture() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        Material() : this((Shader)null) { }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { name = source.name; shader = source.shader; props = new Dictionary<string, object>(source.props); }
        internal override Object CloneAsset() => new Material(this);

        T Get<T>(string n, T d) => props.TryGetValue(n, out object v) && v is T t ? t : d;
        public Color color { get => Get("_Color", Color.white); set => SetColor("_Color", value); }
        public Texture mainTexture { set => SetTexture("_MainTex", value); }
        public void SetColor(string propertyName, Color color) => props[propertyName] = color;
        public void SetFloat(string propertyName, float value) => props[propertyName] = value;
        public void SetTexture(string propertyName, Texture texture) => props[propertyName] = texture;
        public void SetTextureOffset(string propertyName, Vector2 offset) => props[propertyName + "_ST"] = offset;
        public void SetVector(string propertyName, Vector4 vector) => props[propertyName] = vector;
    }

    // Materials: sharedMaterials as set (a blank "Diffuse" one when none, as Unity gives); material/materials make per-renderer copies as Unity does.
    public class Renderer : Component
    {
        Material[] shared;
        [NonSerialized] bool instanced;
        public bool enabled = true;

        public Material[] sharedMaterials { get => Shared().ToArray(); set { shared = value; instanced = false; } }
        public Material sharedMaterial => Shared()[0];
        public Material material => materials[0];
        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = Shared().Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); instanced = true; }
                return shared.ToArray();
            }
            set { shared = value; instanced = true; }
        }
        Material[] Shared()
        {
            if (shared == null || shared.Length == 0) shared = new[] { new Material(Shader.Find("Diffuse")) { name = "Default-Material" } };
            return shared;
        }

        // The world box of the object's sphere/box colliders, or its unit box.
        public Bounds bounds
        {
            get
            {
                Bounds? b = null;
                foreach (Collider c in GetComponents<Collider>())
                {
                    Bounds cb;
                    if (c is SphereCollider s) cb = new Bounds(s.center, Vector3.one * s.radius * 2);
                    else if (c is BoxCollider x) cb = new Bounds(x.center, x.size);
                    else continue;
                    cb = World(cb);
                    if (b == null) b = cb; else { Bounds m = b.Value; m.Encapsulate(cb); b = m; }
                }
                return b ?? World(new Bounds(Vector3.zero, Vector3.one));
            }
        }
        Bounds World(Bounds local)
        {
            Bounds w = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                w.Encapsulate(transform.TransformPoint(local.center + Vector3.Scale(local.extents,
                    new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
            return w;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
    }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// The three LineRenderer setters drop their arguments, so positions and widths are not
        /// kept.
        /// </summary>
        public void SetVertexCount(int count) { }
        public void SetPosition(int index, Vector3 position) { }
        public void SetWidth(float start, float end) { }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1f;
        public float time { get; private set; }
        /// <summary>
        /// Play does nothing here, so time changes only through Simulate.
        /// </summary>
        public void Play() { }
        public void Play(bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart = true) => time = restart ? t : time + t;
    }

    public class ParticleEmitter : Component { }

    public class Projector : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 10f, nearClipPlane = 0.1f, farClipPlane = 100f;
        public int ignoreLayers;
        public Material material;
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
    }

    public class Skybox : Behaviour { }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public static class Graphics
    {
        /// <summary>
        /// Each Blit overload leaves dest unchanged, unlike Unity, which draws source into it.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }
}
