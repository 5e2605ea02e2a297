using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Starts the game as the start program does and runs its commands.
public static class GameRun
{
    // A new player's run unless a data folder from an earlier run is given; returns the folder.
    public static string Start(string scene = "Main", string data = null)
    {
        data ??= Path.Combine(Path.GetTempPath(), "game_" + Guid.NewGuid().ToString("N"));
        DataManager.IsDataInitialized = false; // tables and session flags are read anew, as in a new process
        UIMainMenu.SevenDayBonusChecked = false;
        Shell.Start(new[] { "--data", data, "--scene", scene });
        return data;
    }

    // A save past the tutorials (the Forest's first three trials won) with these PlayerPrefs, run
    // anew to the main menu as later in a session (the daily bonus is not offered); returns its folder.
    public static string Menu(params (string key, object value)[] prefs)
    {
        string data = Start();
        Past(prefs);
        PlayerPrefs.Save();
        Start(data: data);
        UIMainMenu.SevenDayBonusChecked = true;
        Run("wait 5");
        return data;
    }

    // The save in that folder in a new run, on the main menu.
    public static void Restart(string data)
    {
        Start(data: data);
        Run("wait 5");
    }

    // Such a save (player level 3, 250 XP, then these PlayerPrefs) in that level, its preview started.
    public static LevelManager Level(string levelName, params (string key, object value)[] prefs)
    {
        Start();
        PlayerPrefs.SetInt("player_level", 3);
        PlayerPrefs.SetInt("player_xp", 250);
        Past(prefs);
        GameManger.Instance.SetLevel(DataManager.GetLevelData(levelName));
        Run("wait 8");
        if (At("UI Root(Clone)/Preview") != null) Run("click UI Root(Clone)/Preview/Start"); // bird hunts start at once
        Run("wait 1");
        return GameManger.Instance.LevelManager;
    }

    private static void Past((string key, object value)[] prefs)
    {
        PlayerPrefs.SetInt("game_helper", 3);
        PlayerPrefs.SetInt("help_attack", 1);
        PlayerPrefs.SetInt("region_progress_AdvancedLevelMode", 3);
        foreach (var (key, value) in prefs)
        {
            if (value is int number) PlayerPrefs.SetInt(key, number); else PlayerPrefs.SetString(key, (string)value);
        }
    }

    // The commands' output, one command a line; a command that fails (an "error:" line) fails the test.
    public static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands) Shell.Execute(command, output);
        Xunit.Assert.DoesNotContain("error:", output.ToString());
        return output.ToString();
    }

    // The active object at that path, or null; the text of its label.
    public static GameObject At(string path) => EngineLoop.SceneObjects().FirstOrDefault(o => o.activeInHierarchy && Shell.PathOf(o) == path);

    public static string Text(string path) => At(path).GetComponent<UILabel>().text;

    // The active component of that type.
    public static T Find<T>() where T : Component
    {
        return EngineLoop.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    // Downloads and timers run in real time: frames are stepped while it passes, 30 s at most.
    public static bool Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 30)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(5);
        }
        return done();
    }

    // Runs the game until done, 40 simulated seconds at most.
    public static bool Wait(Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++) EngineLoop.Step();
        return done();
    }

    // The live animals of that kind, nearest the camera first.
    public static Animal[] Animals(string name)
    {
        Vector3 camera = PlayerCamera.Instance.transform.position;
        return ListedUnity<Animal>.List.Where(a => a.IsAlive && a.Data.AnimalName == name).OrderBy(a => (a.Position - camera).sqrMagnitude).ToArray();
    }

    // Fires the HUD's shot at that part (null: the body) of the animal turned broadside to the camera,
    // or into the ground behind the camera without one; then waits for the weapon to be ready.
    public static Animal.ShotInfo Shoot(Animal animal, string part = null)
    {
        Transform camera = PlayerCamera.Instance.transform;
        camera.rotation = Quaternion.Euler(30f, 180f, 0f);
        if (animal != null)
        {
            animal.transform.rotation = Quaternion.LookRotation(Vector3.Cross(Vector3.up, animal.Position - camera.position));
            Transform body = animal.BodyRender.transform;
            camera.LookAt((part == null ? body : body.Find(part)).position);
        }
        Run("click UI Root(Clone)/Play/Shot", "wait 0.4");
        return animal?.GetLastShotInfo(false);
    }

    // Points the downloads at a free port of this machine, served by a CdnServer unless serve is false.
    public static CdnServer Cdn(bool serve = true)
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        DownLoadManager.TEST_DOWNLOAD_URL = "http://127.0.0.1:" + port + "/";
        return serve ? new CdnServer(port) : null;
    }
}
