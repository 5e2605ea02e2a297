// A stand-in for the NGUI library: RealTime, time that ignores Time.timeScale.
using UnityEngine;

public static class RealTime
{
    public static float time => Time.realtimeSinceStartup;

    // The engine loop advances real time by one fixed step per frame.
    public static float deltaTime => EngineLoop.FrameStep;
}
