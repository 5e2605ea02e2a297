using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Does Unity's part for a run: finds the project, starts the engine on the first scene and carries
// out the commands of DESIGN.md "The start". Tests drive the same code.
public static class Shell
{
    public static void Start(string[] options)
    {
        string data = "data";
        string scene = "Main";
        string cdn = null;
        for (int i = 0; i + 1 < options.Length; i += 2)
        {
            if (options[i] == "--data") data = options[i + 1];
            else if (options[i] == "--scene") scene = options[i + 1];
            else if (options[i] == "--cdn") cdn = options[i + 1];
        }
        // The checkout the host was built from (Host.csproj records it).
        string root = typeof(Shell).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ProjectRoot").Value;
        _ = typeof(GameManger); // loads the Game assembly, whose component types views name
        EngineLoop.Init(root, data);
        if (cdn != null) DownLoadManager.TEST_DOWNLOAD_URL = cdn;
        EngineLoop.LoadScene(scene);
        EngineLoop.Step();
    }

    // One command; false on quit or once the game has called Application.Quit.
    public static bool Execute(string line, TextWriter output)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        try
        {
            switch (command)
            {
                case "":
                    break;
                case "quit":
                    return false;
                case "key":
                    Input.SimulateKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    EngineLoop.Step();
                    break;
                case "click":
                    GameObject target = Find(rest, output);
                    if (target == null) break;
                    UICamera.SimulateClick(target);
                    EngineLoop.Step();
                    break;
                case "call":
                    Call(rest, output);
                    break;
                case "drag":
                    float[] n = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    Vector2 from = new Vector2(n[0], n[1]), to = new Vector2(n[2], n[3]);
                    Input.SimulateTouch(TouchPhase.Began, from);
                    EngineLoop.Step();
                    for (int i = 1; i <= 8; i++)
                    {
                        Input.SimulateTouch(TouchPhase.Moved, from + (to - from) * (i / 8f));
                        EngineLoop.Step();
                    }
                    Input.SimulateTouch(TouchPhase.Ended, to);
                    EngineLoop.Step();
                    break;
                case "wait":
                    // While a download or unpack runs on its worker threads each frame also takes its step of
                    // real time, so that simulated time keeps in step with them.
                    EngineLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture), () =>
                    {
                        if (Downloading()) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(EngineLoop.FrameStep));
                    });
                    break;
                case "show":
                    Show(output);
                    break;
                default:
                    output.WriteLine("error: unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            output.WriteLine("error: " + line + ": " + e.GetType().Name + ": " + e.Message);
        }
        return !EngineLoop.QuitRequested;
    }

    // DownLoadManager's running downloads (each until its unpack ends), read from its private table.
    private static bool Downloading() => SingletonDontDestoryUnity<DownLoadManager>.HasInstance && ((System.Collections.ICollection)typeof(DownLoadManager)
        .GetField("runningByName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(SingletonDontDestoryUnity<DownLoadManager>.Instance)).Count > 0;

    public static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    // The active object at a "/" separated path from a scene root; an error line when there is none.
    private static GameObject Find(string path, TextWriter output)
    {
        GameObject[] found = EngineLoop.SceneObjects().Where(o => PathOf(o) == path).ToArray();
        GameObject active = found.FirstOrDefault(o => o.activeInHierarchy);
        if (active == null) output.WriteLine(found.Length == 0 ? "error: no object " + path : "error: not active: " + path);
        return active;
    }

    // TYPE.METHOD [ARG] on the active component of that type, then one frame.
    private static void Call(string rest, TextWriter output)
    {
        int space = rest.IndexOf(' ');
        string name = space < 0 ? rest : rest.Substring(0, space);
        string arg = space < 0 ? null : rest.Substring(space + 1).Trim();
        int dot = name.LastIndexOf('.');
        Type type = dot < 0 ? null : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name.Substring(0, dot))).FirstOrDefault(t => t != null);
        if (type == null) { output.WriteLine("error: no type " + name); return; }
        Component component = EngineLoop.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type))
            .FirstOrDefault(c => c != null && (!(c is Behaviour b) || b.enabled));
        if (component == null) { output.WriteLine("error: no active " + type.Name); return; }
        int count = arg == null ? 0 : 1;
        MethodInfo method = null;
        for (Type t = type; t != null && method == null; t = t.BaseType)
        {
            method = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == name.Substring(dot + 1) && m.GetParameters().Length == count);
        }
        if (method == null) { output.WriteLine("error: no method " + name + " with " + count + " argument(s)"); return; }
        object[] values = count == 0 ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType, output) };
        method.Invoke(method.IsStatic ? null : component, values);
        EngineLoop.Step();
    }

    private static object Convert(string arg, Type type, TextWriter output)
    {
        if (arg.Length > 1 && arg[0] == '"' && arg[arg.Length - 1] == '"') arg = arg.Substring(1, arg.Length - 2);
        if (type == typeof(string) || type == typeof(object)) return arg;
        if (type.IsEnum) return Enum.Parse(type, arg, true);
        if (type == typeof(GameObject)) return Find(arg, output);
        if (typeof(Component).IsAssignableFrom(type)) return Find(arg, output)?.GetComponent(type);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    // The active screen: enabled, not fully transparent labels and sprites with their text or
    // sprite name, and objects with an enabled renderer in the main camera's view.
    private static void Show(TextWriter output)
    {
        Camera camera = Camera.main;
        foreach (GameObject go in EngineLoop.SceneObjects())
        {
            if (!go.activeInHierarchy) continue;
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled && label.alpha > 0f) output.WriteLine("label " + PathOf(go) + ": " + label.text);
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled && sprite.alpha > 0f) output.WriteLine("sprite " + PathOf(go) + ": " + sprite.spriteName);
            Renderer renderer = go.GetComponent<Renderer>();
            if (renderer == null || !renderer.enabled || camera == null) continue;
            Vector3 p = camera.WorldToScreenPoint(go.transform.position);
            if (p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height)
            {
                Animal animal = null; // a dead animal's objects read "object Deer (dead) at ..."
                for (Transform t = go.transform; t != null && animal == null; t = t.parent) animal = t.GetComponent<Animal>();
                output.WriteLine("object " + go.name + (animal != null && !animal.IsAlive ? " (dead)" : "") + " at " + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y));
            }
        }
    }
}
