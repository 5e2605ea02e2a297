using UnityEngine;

/// <summary>
/// One component of type T that survives scene loads. Instance makes a GameObject holding T when
/// none exists. A copy that awakes while an instance lives (its scene was loaded again) destroys
/// itself, and HasInstance reads false during the rest of its Awake, so subclasses that test it right
/// after base.Awake() skip their set-up.
/// </summary>
public class SingletonDontDestoryUnity<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    private static bool duplicateAwake;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)Object.FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }

    public static bool HasInstance
    {
        get { return instance != null && !duplicateAwake; }
    }

    protected virtual void Awake()
    {
        if (instance == null || instance == this)
        {
            instance = this as T;
            duplicateAwake = false;
            Object.DontDestroyOnLoad(base.gameObject);
        }
        else
        {
            duplicateAwake = true;
            Object.Destroy(base.gameObject);
        }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
        else
        {
            duplicateAwake = false;
        }
    }
}
