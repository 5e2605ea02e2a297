// Stands in for Unity's Object base class: names, destruction, Instantiate, DontDestroyOnLoad, Find, null semantics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only DontSave is declared, with the same value as in Unity; Unity's other hide flags are
    /// absent.
    /// </summary>
    public enum HideFlags { DontSave = 52 }

    public class Object
    {
        string objName;
        internal bool isDead;
        public virtual string name { get => objName; set => objName = value; }
        public HideFlags hideFlags { get; set; }

        public override string ToString() => isDead ? "null" : $"{name} ({GetType().FullName})";

        static bool Alive(Object o) => (object)o != null && !o.isDead;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            if (!la || !lb) return la == lb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj)) EngineLoop.pendingDestroys.Add((obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // An object that is not a root marks its whole root object here, whereas Unity warns
            // that DontDestroyOnLoad only works for root objects.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        // Assets are copied shallowly; Material overrides this to copy its properties.
        internal virtual Object CloneAsset() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, null);

        // The first such object or component on an active object of the scene.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.comps) if (!c.isDead && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    // Instantiate: clones a hierarchy, copies the components' fields and remaps references inside it to the clone.
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null || original.isDead) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object a = original.CloneAsset();
                a.name = original.name + "(Clone)";
                return a;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root;
            EngineLoop.detached++;
            try { root = CloneTree(src, map); }
            finally { EngineLoop.detached--; }
            foreach (var kv in map.ToArray())
                if (kv.Key is Component c && !(c is Transform)) Serial.CopyFields(c, kv.Value, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = pos ?? src.transform.position;
            root.transform.localRotation = rot ?? src.transform.rotation;
            EngineLoop.Enter(new[] { root });
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var c = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeFlag = src.activeFlag };
            map[src] = c;
            map[src.transform] = c.transform;
            c.transform.localPosition = src.transform.localPosition;
            c.transform.localRotation = src.transform.localRotation;
            c.transform.localScale = src.transform.localScale;
            foreach (Component comp in src.comps.Skip(1))
            {
                if (comp.isDead) continue;
                var n = (Component)Activator.CreateInstance(comp.GetType(), true);
                n.go = c;
                if (comp is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                c.comps.Add(n);
                map[comp] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.isDead) continue;
                Transform ct = CloneTree(child.gameObject, map).transform;
                ct.parentT = c.transform;
                c.transform.children.Add(ct);
            }
            return c;
        }
    }
}
