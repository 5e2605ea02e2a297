using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the zombie-sniper scenes by name and remembers the way back. It lives on an object kept
/// between scenes (the first one made, by a scene or on demand); transmitObject hands a value to the
/// next scene, nextMission the mission to play.
/// </summary>
public class LevelController : MonoBehaviour
{
    public static StaticMissionContent.Mission nextMission;
    public object transmitObject;
    private List<string> history = new List<string>();

    private static LevelController instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static LevelController GetInstance()
    {
        if (instance == null)
        {
            new GameObject("LevelController").AddComponent<LevelController>();
        }
        return instance;
    }

    public void loadLevel(string name)
    {
        history.Add(Application.loadedLevelName);
        Application.LoadLevel(name);
    }

    public AsyncOperation loadLevelAsync(string name)
    {
        history.Add(Application.loadedLevelName);
        return Application.LoadLevelAsync(name);
    }

    public bool hasLastLevel()
    {
        return history.Count > 0;
    }

    // The scene that loaded this one; nothing when there is none.
    public void backLastLevel()
    {
        if (history.Count == 0)
        {
            return;
        }
        string level = history[history.Count - 1];
        history.RemoveAt(history.Count - 1);
        Application.LoadLevel(level);
    }

    // The mission map's choice: plays the mission at that row of the mission table on its stage.
    public void loadMission(int index)
    {
        nextMission = GameZomSetting.GetInstance().staticMissionContent.missions[index];
        loadLevel(nextMission.scen);
    }
}
