using UnityEngine;

/// <summary>
/// A direction or point on the ground plane (Vector3's x and z).
/// </summary>
public struct VectorXZ
{
    public float x;

    public float z;

    /// <summary>
    /// The zero vector, passed where no direction is given (an optional end direction).
    /// </summary>
    public static readonly VectorXZ zero = new VectorXZ(0f, 0f);

    public VectorXZ(float x, float z)
    {
        this.x = x;
        this.z = z;
    }

    public float Magnitude
    {
        get { return Mathf.Sqrt(x * x + z * z); }
    }

    public void Normalize()
    {
        float length = Magnitude;
        if (length > 1E-05f)
        {
            x /= length;
            z /= length;
        }
        else
        {
            x = 0f;
            z = 0f;
        }
    }

    public Vector3 toVector3(float y)
    {
        return new Vector3(x, y, z);
    }

    public static float SqrMagnitude(VectorXZ v)
    {
        return v.x * v.x + v.z * v.z;
    }

    public static float Distance(VectorXZ a, VectorXZ b)
    {
        return Mathf.Sqrt(SqrMagnitude(new VectorXZ(a.x - b.x, a.z - b.z)));
    }

    public static VectorXZ operator +(VectorXZ a, VectorXZ b)
    {
        return new VectorXZ(a.x + b.x, a.z + b.z);
    }

    public static VectorXZ operator *(VectorXZ v, float f)
    {
        return new VectorXZ(v.x * f, v.z * f);
    }

    public static explicit operator VectorXZ(Vector3 v)
    {
        return new VectorXZ(v.x, v.z);
    }

    public static explicit operator Vector3(VectorXZ v)
    {
        return new Vector3(v.x, 0f, v.z);
    }
}
