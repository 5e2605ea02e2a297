using UnityEngine;

/// <summary>
/// One scene component of type T. Awake registers it; a subclass whose own Awake hides or skips
/// the base one (UITopMenu, UIMainMenu) is found in the scene on first use instead.
/// </summary>
public class SingletonUnity<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)Object.FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }

    /// <summary>
    /// True while an instance exists; false once it is destroyed.
    /// </summary>
    public static bool HasInstance
    {
        get { return Instance != null; }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
