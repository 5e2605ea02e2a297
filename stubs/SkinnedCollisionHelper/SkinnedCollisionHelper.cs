// A stand-in for the outside SkinnedCollisionHelper, which ray-casts an animal's skinned mesh and names the body region hit by its texture coordinate.
using System.Collections.Generic;
using UnityEngine;

// Placeholder body: each child object of the helper's object that holds a collider is one part,
// named after its region (a BodyData.BodyName: Body, Head, Neck, Leg, Heart, Lung, Brain ...).
// The texture is taken as one vertical strip per part in child order: a hit on part i of n gets
// uv ((i + 0.5) / n, 0.5), which FindRegionByTextureCoordinate reads back. The part colliders are
// skin, not physics: they stay disabled and are enabled only for the helper's own test. With no
// part, the bounds of the helper object's renderer (the animal's body mesh) are one part, "Body".
public class SkinnedCollisionHelper : MonoBehaviour
{
    public struct HitInfo
    {
        public float float_0;      // distance along the ray
        public Vector3 vector3_0;  // world point
        public Vector2 vector2_0;  // texture coordinate
    }

    private List<Collider> parts;

    private void Start() { Parts(); }

    private List<Collider> Parts()
    {
        if (parts == null)
        {
            parts = new List<Collider>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Collider part = transform.GetChild(i).GetComponent<Collider>();
                if (part == null) continue;
                part.enabled = false;
                parts.Add(part);
            }
        }
        return parts;
    }

    // Adds every part the ray passes through, nearest first; true when there is one.
    public bool RayCast(Ray ray, ref List<HitInfo> hits)
    {
        List<Collider> list = Parts();
        int count = hits.Count;
        if (list.Count == 0)
        {
            Renderer body = GetComponent<Renderer>();
            float distance;
            if (body != null && HitBox(body.bounds, ray, out distance))
            {
                hits.Add(new HitInfo { float_0 = distance, vector3_0 = ray.GetPoint(distance), vector2_0 = new Vector2(0.5f, 0.5f) });
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            Collider part = list[i];
            bool was = part.enabled;
            part.enabled = true;
            RaycastHit hit;
            if (part.Raycast(ray, out hit, float.MaxValue))
            {
                hits.Add(new HitInfo { float_0 = hit.distance, vector3_0 = hit.point, vector2_0 = new Vector2((i + 0.5f) / list.Count, 0.5f) });
            }
            part.enabled = was;
        }
        hits.Sort((a, b) => a.float_0.CompareTo(b.float_0));
        return hits.Count > count;
    }

    private static bool HitBox(Bounds box, Ray ray, out float distance)
    {
        float enter = 0f, exit = float.MaxValue;
        for (int i = 0; i < 3; i++)
        {
            float o = ray.origin[i], d = ray.direction[i], lo = box.center[i] - box.extents[i], hi = box.center[i] + box.extents[i];
            if (Mathf.Abs(d) < 1e-9f)
            {
                if (o < lo || o > hi) exit = -1f;
                continue;
            }
            enter = Mathf.Max(enter, Mathf.Min((lo - o) / d, (hi - o) / d));
            exit = Mathf.Min(exit, Mathf.Max((lo - o) / d, (hi - o) / d));
        }
        distance = enter;
        return enter <= exit;
    }

    public string FindRegionByTextureCoordinate(Vector2 uv)
    {
        List<Collider> list = Parts();
        if (list.Count == 0) return "Body";
        return list[Mathf.Clamp(Mathf.FloorToInt(uv.x * list.Count), 0, list.Count - 1)].name;
    }
}
