using UnityEngine;

/// <summary>
/// A node of a CameraPath: its transform gives the camera position and rotation, the angles limit
/// how far the view may turn there, and time is its place on the path (0..1, set by InitCurve).
/// </summary>
public class LookNode : MonoBehaviour
{
    public float time;

    public float LeftAngle;

    public float RightAngle;

    public float UpAngle;

    public float DownAngle;
}
