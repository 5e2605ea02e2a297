/*
 * Bootstraps a scene. Awake creates the UI Root prefab when no GameInUIManager exists yet, then
 * LoadScrits spawns GameScripts and makes sure this object has a ViewManager and an
 * InfraredManager set to the Environment shader. OnDestroy removes the UI root only if this
 * component created it.
 */
using UnityEngine;

public class UILoadControl : MonoBehaviour {

    GameObject UIRootGameObject;
    public PerformanceManager.PerformanceLevel NeedLevel = PerformanceManager.PerformanceLevel.Medium;

    void Awake()
    {
        if (!SingletonUnity<GameInUIManager>.HasInstance)
        {
            UIRootGameObject = Instantiate(Resources.Load("UI Root")) as GameObject;  
        }
        LoadScrits();
    }

    public void LoadScrits()
    {
        // scriptsObject starts null, so every call to LoadScrits instantiates another GameScripts
        // copy.
        GameObject scriptsObject = null;
        if (scriptsObject == null)
        {
            scriptsObject = Instantiate(Resources.Load("GameScripts")) as GameObject;
        }
        
        if (base.gameObject.GetComponent<ViewManager>() == null)
        {
            base.gameObject.AddComponent<ViewManager>();
        }

        InfraredManager infraredManager = base.gameObject.GetComponent<InfraredManager>();
         if (infraredManager == null)
         {
             infraredManager = base.gameObject.AddComponent<InfraredManager>();
         }
        infraredManager.mCurrentShader = InfraredManager.ShaderType.Environment;
    }

    void OnDestroy()
    {
        if (UIRootGameObject != null)
        {
            Destroy(UIRootGameObject);
        }
    }
}
