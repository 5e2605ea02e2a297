// Stands in for Unity's Camera (projection maths on Screen's size), Screen and SystemInfo (a mid-range 800x480 phone).
using System;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }
    public enum DepthTextureMode { Depth = 1 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
        public bool orthographic;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;
        public DepthTextureMode depthTextureMode;
        public Rect rect = new Rect(0, 0, 1, 1);

        // The enabled camera tagged MainCamera on an active object.
        public static Camera main => EngineLoop.SceneObjects()
            .Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public int pixelWidth => (int)(Screen.width * rect.width);
        public int pixelHeight => (int)(Screen.height * rect.height);
        float aspectSet;
        public float aspect { get => aspectSet > 0 ? aspectSet : pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; set => aspectSet = value; }
        float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        /// <summary>
        /// Empty body: rendering is not changed, unlike Unity, which draws the camera's view with
        /// the replacement shader.
        /// </summary>
        public void SetReplacementShader(Shader shader, string replacementTag) { }

        /// <summary>
        /// Internal here; Unity's WorldToViewportPoint is public.
        /// </summary>
        internal Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (orthographic) return new Vector3(l.x / (orthographicSize * aspect) * 0.5f + 0.5f, l.y / orthographicSize * 0.5f + 0.5f, l.z);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3(l.x / (z * TanHalf * aspect) * 0.5f + 0.5f, l.y / (z * TanHalf) * 0.5f + 0.5f, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 l = orthographic
                ? new Vector3((2 * v.x - 1) * orthographicSize * aspect, (2 * v.y - 1) * orthographicSize, v.z)
                : new Vector3((2 * v.x - 1) * TanHalf * aspect * v.z, (2 * v.y - 1) * TanHalf * v.z, v.z);
            return transform.position + transform.rotation * l;
        }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Quaternion r = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + r * new Vector3((2 * v.x - 1) * orthographicSize * aspect, (2 * v.y - 1) * orthographicSize, nearClipPlane), r * Vector3.forward);
            Vector3 d = new Vector3((2 * v.x - 1) * TanHalf * aspect, (2 * v.y - 1) * TanHalf, 1f);
            return new Ray(transform.position + r * (d * nearClipPlane), r * d);
        }
        public Ray ScreenPointToRay(Vector3 p)
            => ViewportPointToRay(new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, 0f));
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 480;
        public static float dpi => 240f;
        public static int sleepTimeout { get; set; } = -2;
        public static bool lockCursor { get; set; }
    }

    public enum RenderTextureFormat { RHalf = 15 }

    public static class SystemInfo
    {
        // Enough memory for PerformanceManager's highest tier at 800x480.
        public static int systemMemorySize => 1024;
        public static int graphicsMemorySize => 256;
        /// <summary>
        /// Always true, while Unity answers for the device's GPU.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
    }
}
