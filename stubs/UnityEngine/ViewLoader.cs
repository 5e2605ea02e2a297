// Stands in for Unity's scene and prefab loading: reads the team's ".view" text format (README) into objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    internal static class ViewLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static void Reset() => types.Clear();

        sealed class Assign { public Component comp; public string field, value; public int line; }

        internal static List<GameObject> Load(string file, string source) => Parse(File.ReadAllLines(file), source ?? file);

        // Builds the view outside the scene; the caller puts it into the scene (Enter) or keeps it as a prefab.
        internal static List<GameObject> Parse(IList<string> lines, string source)
        {
            var roots = new List<GameObject>();
            var stack = new List<GameObject>();
            var assigns = new List<Assign>();
            EngineLoop.detached++;
            try
            {
                for (int n = 0; n < lines.Count; n++)
                {
                    string raw = lines[n].TrimEnd('\r');
                    string text = raw.TrimStart(' ');
                    if (text.Length == 0 || text[0] == '#') continue;
                    int depth = (raw.Length - text.Length) / 2;
                    List<string> tokens = Tokens(text);
                    try
                    {
                        if (text[0] == '+')
                        {
                            if (depth < 1 || depth > stack.Count) throw new FormatException("component without an object");
                            GameObject owner = stack[depth - 1];
                            string typeName = tokens[0].Substring(1);
                            Type t = FindType(typeName) ?? throw new FormatException($"no component type {typeName}");
                            Component c = t == typeof(Transform) ? owner.transform : owner.AddComponent(t);
                            foreach (string tok in tokens.Skip(1))
                            {
                                int eq = tok.IndexOf('=');
                                if (eq <= 0) throw new FormatException($"expected field=value: {tok}");
                                assigns.Add(new Assign { comp = c, field = tok.Substring(0, eq), value = tok.Substring(eq + 1), line = n + 1 });
                            }
                            continue;
                        }
                        if (depth > stack.Count) throw new FormatException("indented too far");
                        var go = new GameObject(Unquote(tokens[0]));
                        if (depth > 0) go.transform.SetParent(stack[depth - 1].transform, false); else roots.Add(go);
                        stack.RemoveRange(depth, stack.Count - depth);
                        stack.Add(go);
                        foreach (string tok in tokens.Skip(1))
                        {
                            int eq = tok.IndexOf('=');
                            string key = eq < 0 ? tok : tok.Substring(0, eq), val = eq < 0 ? "" : tok.Substring(eq + 1);
                            switch (key)
                            {
                                case "inactive": go.activeFlag = false; break;
                                case "tag": go.tag = Unquote(val); break;
                                case "layer": go.layer = int.Parse(val, CultureInfo.InvariantCulture); break;
                                case "pos": go.transform.localPosition = (Vector3)Value(val, typeof(Vector3), null); break;
                                case "rot": go.transform.localRotation = Quaternion.Euler((Vector3)Value(val, typeof(Vector3), null)); break;
                                case "scale": go.transform.localScale = (Vector3)Value(val, typeof(Vector3), null); break;
                                default: throw new FormatException($"unknown option {tok}");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError($"{source}:{n + 1}: {e.Message}");
                    }
                }
                var ctx = new Ctx { roots = roots };
                var set = new HashSet<(Component, string)>();  // the field paths the view set
                foreach (Assign a in assigns)
                {
                    try
                    {
                        ctx.owner = a.comp.gameObject;
                        SetPath(a.comp, a.field.Split('.'), 0, a.value, ctx);
                        set.Add((a.comp, a.field));
                    }
                    catch (Exception e)
                    {
                        Debug.LogError($"{source}:{a.line}: {a.comp.GetType().Name}.{a.field}: {e.Message}");
                    }
                }
                foreach (GameObject root in roots)
                    foreach (Component c in root.GetComponentsInChildren<Component>(true))
                        if (!Serial.IsStubType(c.GetType())) Serial.Defaults(c, c.gameObject, f => set.Contains((c, f)), "", 0);
            }
            finally { EngineLoop.detached--; }
            return roots;
        }

        internal sealed class Ctx { public List<GameObject> roots; public GameObject owner; public string field; }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
            }).Where(x => typeof(Component).IsAssignableFrom(x)).ToList();
            t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
            return types[name] = t;
        }

        // An asset type of this assembly (Texture, AudioClip ...) by its simple name, for bundle entries.
        internal static Type FindAssetType(string name) => typeof(ViewLoader).Assembly.GetTypes()
            .FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x) && !typeof(Component).IsAssignableFrom(x) && x != typeof(GameObject));

        // Splits on spaces outside quotes and brackets (empty tokens dropped).
        static List<string> Tokens(string s) => Split(s, ' ').Where(t => t.Length > 0).ToList();

        // Splits an array's elements on ';' outside quotes and brackets, trimmed.
        static List<string> SplitElements(string s) => Split(s, ';').Select(t => t.Trim()).ToList();

        static List<string> Split(string s, char separator)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (quoted && ch == '\\' && i + 1 < s.Length) { sb.Append(ch).Append(s[++i]); continue; }
                if (ch == '"') quoted = !quoted;
                else if (!quoted && (ch == '[' || ch == '{')) depth++;
                else if (!quoted && (ch == ']' || ch == '}')) depth--;
                if (ch == separator && !quoted && depth == 0) { list.Add(sb.ToString()); sb.Clear(); continue; }
                sb.Append(ch);
            }
            list.Add(sb.ToString());
            return list;
        }

        internal static string Unquote(string s)
        {
            if (s.Length < 2 || s[0] != '"') return s;
            var sb = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length - 1)
                {
                    char e = s[++i];
                    sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Sets target.a.b.c = value; intermediate [Serializable] objects are made when null, structs written back.
        static void SetPath(object target, string[] parts, int i, string value, Ctx ctx)
        {
            Type t = target.GetType();
            FieldInfo f = null;
            for (Type b = t; f == null && b != null; b = b.BaseType)
                f = b.GetField(parts[i], Inst | BindingFlags.DeclaredOnly);
            PropertyInfo p = null;
            if (f == null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false) || Serial.IsStubType(f.DeclaringType)))
            {
                f = null;
                if (Serial.IsStubType(t)) p = t.GetProperty(parts[i], BindingFlags.Instance | BindingFlags.Public);
                if (p == null || p.GetSetMethod() == null) throw new FormatException($"no serialised field {parts[i]} on {t.Name}");
            }
            Type ft = f != null ? f.FieldType : p.PropertyType;
            object v;
            if (i == parts.Length - 1)
            {
                ctx.field = parts[i];
                v = Value(value, ft, ctx);
            }
            else
            {
                v = f != null ? f.GetValue(target) : p.GetValue(target);
                if (v == null) v = Serial.New(ft);
                SetPath(v, parts, i + 1, value, ctx);
            }
            if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
        }

        static float[] Floats(string s) => s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();

        internal static object Value(string s, Type type, Ctx ctx)
        {
            if (s == "null" && !type.IsValueType) return null;
            if (s.StartsWith("@")) return Reference(Unquote(s.Substring(1)), type, ctx);
            if (s.StartsWith("$")) return Resources.Load(Unquote(s.Substring(1)), type);
            Type elem = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (elem != null && (s.StartsWith("[") || s.StartsWith("#")))
            {
                var items = new List<object>();
                if (s.StartsWith("#"))
                {
                    int count = int.Parse(s.Substring(1), CultureInfo.InvariantCulture);
                    for (int k = 0; k < count; k++) items.Add(Serial.DefaultValue(elem, ctx.owner, ctx.field + "_" + k, 0));
                }
                else if (s.EndsWith("]"))
                {
                    string inner = s.Substring(1, s.Length - 2).Trim();
                    if (inner.Length > 0) foreach (string e in SplitElements(inner)) items.Add(Value(e, elem, ctx));
                }
                else throw new FormatException($"unclosed list {s}");
                if (type.IsArray)
                {
                    Array arr = Array.CreateInstance(elem, items.Count);
                    for (int k = 0; k < items.Count; k++) arr.SetValue(items[k], k);
                    return arr;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (type == typeof(string) || type == typeof(object)) return Unquote(s);
            if (s.StartsWith("{") && s.EndsWith("}"))
            {
                // {field=value ...}: a [Serializable] object, e.g. an EventDelegate {mTarget=@path mMethodName=Click}.
                object o = Serial.New(type);
                foreach (string tok in Tokens(s.Substring(1, s.Length - 2)))
                    SetPath(o, tok.Substring(0, tok.IndexOf('=')).Split('.'), 0, tok.Substring(tok.IndexOf('=') + 1), ctx);
                return o;
            }
            s = Unquote(s);
            if (type == typeof(bool)) return bool.Parse(s);
            if (type.IsEnum) return Enum.Parse(type, s);
            if (type == typeof(char)) return s[0];
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            if (type == typeof(LayerMask)) return (LayerMask)int.Parse(s, CultureInfo.InvariantCulture);
            float[] v = Floats(s);
            float At(int k, float d = 0f) => k < v.Length ? v[k] : d;
            if (type == typeof(Vector2)) return new Vector2(At(0), At(1));
            if (type == typeof(Vector3)) return new Vector3(At(0), At(1), At(2));
            if (type == typeof(Vector4)) return new Vector4(At(0), At(1), At(2), At(3));
            if (type == typeof(Quaternion)) return v.Length == 4 ? new Quaternion(v[0], v[1], v[2], v[3]) : Quaternion.Euler(At(0), At(1), At(2));
            if (type == typeof(Color)) return new Color(At(0), At(1), At(2), At(3, 1f));
            if (type == typeof(Color32)) return new Color32((byte)At(0), (byte)At(1), (byte)At(2), (byte)At(3, 255f));
            if (type == typeof(Rect)) return new Rect(At(0), At(1), At(2), At(3));
            if (type == typeof(Keyframe)) return new Keyframe { time = At(0), value = At(1), inTangent = At(2, float.NaN), outTangent = At(3, At(2, float.NaN)) };
            throw new FormatException($"cannot read '{s}' as {type.Name}");
        }

        static object Reference(string path, Type type, Ctx ctx)
        {
            string[] parts = path.Split('/');
            GameObject go = null;
            foreach (GameObject root in ctx.roots)
            {
                if (root.name != parts[0]) continue;
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null) { go = t.gameObject; break; }
            }
            if (go == null) throw new FormatException($"no object at @{path}");
            if (type.IsAssignableFrom(typeof(GameObject))) return go;
            if (type == typeof(Transform)) return go.transform;
            return go.GetComponent(type) ?? throw new FormatException($"@{path} has no {type.Name}");
        }
    }

    // Unity's serialisation rules, shared by the view loader and Instantiate.
    internal static class Serial
    {
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsStubType(Type t) => t.Assembly == typeof(Serial).Assembly;

        static bool IsCustomSerializable(Type t) =>
            t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
            && !(t.Namespace ?? "").StartsWith("System") && !t.IsAbstract && !t.IsGenericType;

        static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && IsStubType(t)) || IsCustomSerializable(t) || t == typeof(AnimationCurve);
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);

        // The fields Unity would keep: for engine/widget types every field not marked [NonSerialized].
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Inst))
                    if (IsStubType(t) ? !f.IsDefined(typeof(NonSerializedAttribute), false) : IsSerialized(f))
                        yield return f;
        }

        internal static object New(Type t) => t.GetConstructor(Type.EmptyTypes) != null || t.IsValueType
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object r) ? r : o;
            Type t = v.GetType();
            // Past depth 7, a nested reference-type value is handed back as it is, so the clone
            // shares that object with the source. Unity's serializer instead stops at its limit of
            // 10 levels of nesting.
            if (t.IsValueType || v is string || depth > 7) return v;
            if (v is Array a && t.GetArrayRank() == 1)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(CloneValue(e, map, depth + 1));
                return n;
            }
            if (IsCustomSerializable(t) || t == typeof(AnimationCurve))
            {
                object n = New(t);
                foreach (FieldInfo f in Fields(t)) f.SetValue(n, CloneValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }

        // Unity's defaults for the serialised fields a view left unset (null ones only, so initialisers stay).
        // Values the view set stay; [Serializable] objects are filled inside.
        internal static void Defaults(object target, GameObject owner, Func<string, bool> isSet, string prefix, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (isSet(prefix + f.Name)) continue;
                object v = f.GetValue(target);
                if (v == null) f.SetValue(target, DefaultValue(f.FieldType, owner, f.Name, depth));
                else if (IsCustomSerializable(f.FieldType) && depth < 7) Defaults(v, owner, isSet, prefix + f.Name + ".", depth + 1);
            }
        }

        // An unset value; engine/widget components, GameObjects and Transforms become a blank child named `name`.
        internal static object DefaultValue(Type t, GameObject owner, string name, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t == typeof(AnimationCurve)) return new AnimationCurve();
            // Unity leaves an unassigned GameObject, Transform or engine-component reference null.
            // Here such a field is given a new blank child object, parented under owner and named
            // after the field. This also applies to each element of a "#count" list, which is
            // named field_k, so reading such a field finds a live object.
            if (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && IsStubType(t) && !t.IsAbstract
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)))
            {
                var child = new GameObject(name);
                child.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return child;
                if (t == typeof(Transform)) return child.transform;
                return child.AddComponent(t);
            }
            // Nested [Serializable] defaults stop below depth 7, and a reference-type field at
            // that depth is left null. Unity's serialization depth limit is 10 levels.
            if (IsCustomSerializable(t) && depth < 7)
            {
                object n = New(t);
                Defaults(n, owner, _ => false, "", depth + 1);
                return n;
            }
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
    }
}
