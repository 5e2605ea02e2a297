/*
 * Draws a projected shadow for a set of registered renderers. Awake builds one hidden object with
 * two parts: an orthographic camera that renders only casterLayers into a square RenderTexture,
 * and a Projector that casts that texture onto receiverLayers through a falloff or no-falloff
 * material. Each LateUpdate centres and sizes both parts on the combined bounds of the registered
 * renderers and turns them to match lightTransform. RegisterShadow adds renderers and switches
 * camera and projector on, and RemoveShadow switches them off. DestroyShadow, also run from
 * OnDisable, frees the object, texture and materials and clears isShadowActive.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterShadow : SingletonUnity<CharacterShadow>
{
    public PerformanceManager.PerformanceLevel needLevel = PerformanceManager.PerformanceLevel.Medium;
    public bool useBlur = false;
    public Transform lightTransform = null;
    public float projectionDistance = 10f;
    public int textureSize = 512;
    public LayerMask casterLayers = 0;
    public LayerMask receiverLayers = -1;
    public Texture falloffTexture = null;
    private List<Renderer> shadowRenderers;
    private Material shadowMaterial;
    private Material projectorFalloffMaterial;
    private Material projectorNoFalloffMaterial;
    private Transform cachedTransform;
    /// <summary>
    /// RegisterShadow and RemoveShadow() check this before touching the camera and projector, which
    /// are never created, or are already destroyed, while it is false.
    /// </summary>
    private bool isShadowActive = false;
    private RenderTexture shadowMap;
    private Shader shadowShader;
    private RenderTexture secondaryShadowMap;
    private Transform mainCameraTransform;
    private Transform projectorTransform;
    private Camera shadowCamera;
    private float shadowLightness = 0.6f;
    private Projector shadowProjector;
    private static string shadowMatShaderName = "Hidden/ShadowMat2";
    private static string falloffShaderName = "Hidden/ShadowProjectorMultiply2";
    private static string noFalloffShaderName = "Hidden/ShadowProjectorMultiplyNoFallOff2";

    protected override void Awake()
    {
        // isShadowActive is set before InitShadow, so InitShadow only has to clear it on its
        // failure paths; Camera.main must exist here, or reading its transform throws.
        base.Awake();
        shadowRenderers = new List<Renderer>();
        cachedTransform = transform;
        mainCameraTransform = Camera.main.transform;
        isShadowActive = true;
        InitShadow();
    }

    public void DestroyShadow()
    {
        // Unparents every child of this object; the projector object is created at the scene root,
        // so it is destroyed separately below.
        transform.DetachChildren();
        shadowRenderers.Clear();
        if (projectorTransform != null)
        {
            projectorTransform.parent = null;
            Object.DestroyImmediate(projectorTransform.gameObject);
        }
        projectorTransform = null;
        shadowCamera = null;
        shadowProjector = null;
        if (shadowMap != null)
        {
            Object.DestroyImmediate(shadowMap);
        }
        shadowMap = null;
        // The DontSave materials are made again on first use.
        if (shadowMaterial != null)
        {
            Object.DestroyImmediate(shadowMaterial);
        }
        if (projectorFalloffMaterial != null)
        {
            Object.DestroyImmediate(projectorFalloffMaterial);
        }
        if (projectorNoFalloffMaterial != null)
        {
            Object.DestroyImmediate(projectorNoFalloffMaterial);
        }
        // No later call in this class sets it back to true, so after this every Register call does
        // nothing.
        isShadowActive = false;
    }

    /// <summary>
    /// Merges the world bounds of all non-null registered renderers into one box. It returns the
    /// box's centre, 0.6 times its span on each axis, and false when no renderer was counted.
    /// Orthographic sizes are half-extents, so 0.6 of the full span leaves a 20% margin: renderers
    /// covering x from 0 to 4 give centre 2 and size 2.4, covering ±2.4 where ±2 is needed.
    /// </summary>
    private bool GetAllRendereBounds(out Vector3 boundsCenter, out Vector3 boundsSize)
    {
        int count = shadowRenderers.Count;
        bool found = false;
        // Starting inverted lets the first renderer set both corners; with none counted the
        // outputs mean nothing, which is why LateUpdate checks the false return.
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(-float.MaxValue, -float.MaxValue, -float.MaxValue);
        for (int i = 0; i < count; i++)
        {
            Renderer renderer = shadowRenderers[i];
            if (renderer != null)
            {
                Bounds bound = renderer.bounds;
                Vector3 center = bound.center;
                Vector3 extents = bound.extents;
                float minX = center.x - extents.x;
                if (minX < min.x)
                {
                    min.x = minX;
                }
                float maxX = center.x + extents.x;
                if (maxX > max.x)
                {
                    max.x = maxX;
                }
                float minY = center.y - extents.y;
                if (minY < min.y)
                {
                    min.y = minY;
                }
                float maxY = center.y + extents.y;
                if (maxY > max.y)
                {
                    max.y = maxY;
                }
                float maxZ = center.z + extents.z;
                if (maxZ > max.z)
                {
                    max.z = maxZ;
                }
                float minZ = center.z - extents.z;
                if (minZ < min.z)
                {
                    min.z = minZ;
                }
                found = true;
            }
        }
        boundsCenter.x = 0.5f * (max.x + min.x);
        boundsCenter.y = 0.5f * (max.y + min.y);
        boundsCenter.z = 0.5f * (max.z + min.z);
        boundsSize.x = 0.6f * (max.x - min.x);
        boundsSize.y = 0.6f * (max.y - min.y);
        boundsSize.z = 0.6f * (max.z - min.z);
        return found;
    }

    /// <summary>
    /// Stays inactive when the device level is below needLevel, or when there is no
    /// lightTransform or an empty casterLayers. Later calls to RegisterShadow then do nothing.
    /// </summary>
    public void InitShadow()
    {
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < this.needLevel)
        {
            isShadowActive = false;
        }
        else if (lightTransform != null && this.casterLayers != 0)
        {
            // Removes the caster layers from the receivers so casters never receive their own
            // shadow. With casterLayers only layer 8 and receiverLayers -1, the receivers become
            // every layer but 8, and the projector's ignoreLayers, set below as the complement,
            // becomes just layer 8.
            this.receiverLayers &= ~this.casterLayers;
            // No depth buffer; the single-channel half-float format is used only where the device
            // supports it, otherwise the constructor's default format stays.
            shadowMap = new RenderTexture(textureSize, textureSize, 0);
            if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RHalf))
            {
                shadowMap.format = RenderTextureFormat.RHalf;
            }
            shadowMap.hideFlags = HideFlags.DontSave;
            shadowMap.name = " Shadowmap";
            shadowMap.useMipMap = false;
            GameObject projectorObject = new GameObject("ShadowProjector");
            projectorObject.hideFlags = HideFlags.DontSave;
            projectorTransform = projectorObject.transform;
            // Pointing 90 degrees about X makes the camera and projector look straight down.
            // LateUpdate overwrites this rotation whenever lightTransform is set.
            projectorTransform.localRotation = Quaternion.AngleAxis(90f, Vector3.right);
            // Reading the property creates the DontSave shadow material on first use; only its
            // shader is kept, for the replacement below.
            shadowShader = ShadowMaterial.shader;
            shadowCamera = projectorObject.AddComponent<Camera>();
            // Each render clears to white, so texels that no caster covers stay white.
            shadowCamera.clearFlags = CameraClearFlags.SolidColor;
            shadowCamera.backgroundColor = Color.white;
            shadowCamera.cullingMask = this.casterLayers;
            shadowCamera.orthographic = true;
            shadowCamera.aspect = 1f;
            shadowCamera.targetTexture = shadowMap;
            if (useBlur)
            {
                shadowCamera.gameObject.AddComponent<BlurShadow>();
            }
            else
            {
                // With a null tag every object the camera sees is drawn with the shadow shader
                // instead of its own.
                shadowCamera.SetReplacementShader(shadowShader, null);
            }
            Material material = (falloffTexture != null) ? ProjectorFalloffMaterial : ProjectorNoFalloffMaterial;
            material.hideFlags = HideFlags.DontSave;
            material.SetTexture("_ShadowTex", shadowMap);
            if (falloffTexture != null)
            {
                material.SetTexture("_FalloffTex", falloffTexture);
            }
            shadowProjector = projectorObject.AddComponent<Projector>();
            shadowProjector.orthographic = true;
            shadowProjector.ignoreLayers = ~this.receiverLayers;
            shadowProjector.material = material;
            if (!useBlur)
            {
                Shader.SetGlobalColor("_ShadowLightness", new Color(shadowLightness, shadowLightness, shadowLightness, 0f));
            }
            // Both stay off until RegisterShadow switches them on.
            shadowProjector.enabled = false;
            shadowCamera.enabled = false;
        }
        else
        {
            isShadowActive = false;
        }
    }

    private void LateUpdate()
    {
        Vector3 center, size;
        if (isShadowActive && GetAllRendereBounds(out center, out size))
        {
            // The largest of the three scaled spans sizes a cube, so the shadow fits whichever way
            // the light faces: spans of 2, 4 and 1 give 1.2, 2.4 and 0.6, so maxSize is 2.4.
            float maxSize = size.x;
            if (size.y > maxSize)
            {
                maxSize = size.y;
            }
            if (size.z > maxSize)
            {
                maxSize = size.z;
            }
            projectorTransform.position = center;
            if (lightTransform != null)
            {
                projectorTransform.rotation = lightTransform.rotation;
            }
            shadowCamera.orthographicSize = maxSize;
            // A negative near plane lets the camera capture casters behind its position, so for
            // maxSize 2.4 it sees from -2.4 to 2.4 around the bounds centre.
            shadowCamera.nearClipPlane = -maxSize;
            shadowCamera.farClipPlane = maxSize;
            shadowProjector.orthographicSize = maxSize;
            // The projector starts a little above the centre at -0.18 × size and reaches projectionDistance
            // units downward. For size 2 and projectionDistance 10, that spans -0.36 to 9.64.
            shadowProjector.nearClipPlane = -maxSize * 0.18f;
            shadowProjector.farClipPlane = shadowProjector.nearClipPlane + projectionDistance;
        }
    }

    private void OnDisable()
    {
        // Awake does not run again, so enabling the component afterwards leaves the shadow off.
        DestroyShadow();
    }

    public void RegisterShadow()
    {
        if (isShadowActive)
        {
            if (!shadowProjector.enabled)
            {
                shadowProjector.enabled = true;
            }
            if (!shadowCamera.enabled)
            {
                shadowCamera.enabled = true;
            }
        }
    }

    /// <summary>
    /// Only renderers whose layer is in casterLayers are kept. Nulls and duplicates are skipped.
    /// </summary>
    public void RegisterShadow(Renderer[] renderers, bool clearExisting)
    {
        // While inactive the renderers are not stored at all; renderers must not be null, since
        // its Length is read.
        if (isShadowActive)
        {
            if (clearExisting)
            {
                shadowRenderers.Clear();
            }
            RegisterShadow();
            for (int i = 0; i < renderers.Length; i++)
            {
                // The shift binds before &, so this tests the renderer's layer bit: layer 9 gives
                // 512, kept when casterLayers includes layer 9. Contains makes each add a linear
                // scan.
                if (renderers[i] != null && (1 << renderers[i].gameObject.layer & this.casterLayers.value) != 0 && !shadowRenderers.Contains(renderers[i]))
                {
                    shadowRenderers.Add(renderers[i]);
                }
            }
        }
    }

    /// <summary>
    /// With the list empty, the bounds lookup fails, so LateUpdate stops moving camera and
    /// projector.
    /// </summary>
    public void RemoveShadow()
    {
        if (isShadowActive)
        {
            shadowProjector.enabled = false;
            shadowCamera.enabled = false;
            transform.DetachChildren();
            shadowRenderers.Clear();
        }
    }

    /// <summary>
    /// Runs even while the shadow is inactive; a null array is ignored and unlisted renderers are
    /// skipped. Registration allows no duplicates, so one Remove drops a renderer entirely, and the
    /// camera and projector stay on even if the list ends up empty.
    /// </summary>
    public void RemoveShadow(Renderer[] renderers)
    {
        if (renderers != null)
        {
            int count = renderers.Length;
            for (int i = 0; i < count; i++)
            {
                if (shadowRenderers.Contains(renderers[i]))
                {
                    shadowRenderers.Remove(renderers[i]);
                }
            }
        }
    }

    private Material ShadowMaterial
    {
        get
        {
            // Unity's == null is also true for a destroyed material, which is what lets this
            // getter rebuild a material that DestroyShadow freed.
            if (shadowMaterial == null)
            {
                shadowMaterial = new Material(Shader.Find(shadowMatShaderName));
                shadowMaterial.hideFlags = HideFlags.DontSave;
            }
            return shadowMaterial;
        }
    }

    private Material ProjectorFalloffMaterial
    {
        get
        {
            if (projectorFalloffMaterial == null)
            {
                projectorFalloffMaterial = new Material(Shader.Find(falloffShaderName));
                projectorFalloffMaterial.hideFlags = HideFlags.DontSave;
            }
            return projectorFalloffMaterial;
        }
    }

    private Material ProjectorNoFalloffMaterial
    {
        get
        {
            if (projectorNoFalloffMaterial == null)
            {
                projectorNoFalloffMaterial = new Material(Shader.Find(noFalloffShaderName));
                projectorNoFalloffMaterial.hideFlags = HideFlags.DontSave;
            }
            return projectorNoFalloffMaterial;
        }
    }
}
