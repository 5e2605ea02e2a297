using UnityEngine;

/// <summary>
/// Angle helpers in degrees. A heading is the yaw about the y axis as Unity's euler y: 0 faces +z,
/// 90 faces +x.
/// </summary>
public static class MathUtil
{
    public static float Heading(Vector3 direction)
    {
        return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
    }

    public static Vector3 HeadingToVector3(float heading)
    {
        float radians = heading * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(radians), 0f, Mathf.Cos(radians));
    }

    /// <summary>
    /// The same angle within -180..180.
    /// </summary>
    public static float WrapDegrees(float angle)
    {
        angle %= 360f;
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle < -180f)
        {
            angle += 360f;
        }
        return angle;
    }

    /// <summary>
    /// Elevation above the ground plane: 90 for straight up, 0 for level.
    /// </summary>
    public static float Pitch(Vector3 direction)
    {
        return Mathf.Atan2(direction.y, Mathf.Sqrt(direction.x * direction.x + direction.z * direction.z)) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Signed shortest turn from one heading to another, within -180..180.
    /// </summary>
    public static float RotationDir(float from, float to)
    {
        return WrapDegrees(to - from);
    }

    /// <summary>
    /// Lerp with smoothstep easing: slow at both ends.
    /// </summary>
    public static float SmoothLerp(float from, float to, float t)
    {
        t = Mathf.Clamp01(t);
        return from + (to - from) * t * t * (3f - 2f * t);
    }

    /// <summary>
    /// Maps value from inMin..inMax onto outMin..outMax, clamped to the ends.
    /// </summary>
    public static float ClampScale(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return outMin + (outMax - outMin) * Mathf.Clamp01((value - inMin) / (inMax - inMin));
    }
}
