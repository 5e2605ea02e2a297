using UnityEngine;

public class CombineStatic : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        // This runs in Awake so that the children are combined before any of them render.
        StaticBatchingUtility.Combine(this.gameObject);
    }
}
