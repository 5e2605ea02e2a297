using UnityEngine;

public class CullDistance : MonoBehaviour
{
    /// <summary>
    /// Holds one cull distance per layer, 32 in all, to match Unity's layer count.
    /// </summary>
    public float[] distances = new float[32];

    // Use this for initialization
    void Awake()
    {
    }
}
