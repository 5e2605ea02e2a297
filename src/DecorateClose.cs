/*
 * Hides this object and its children at start when a level manager exists and the current level's
 * animal type is Bird.
 */
using UnityEngine;

public class DecorateClose : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        LevelManager lm = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
       
        if(lm!=null&&lm.CurrentLevelData.animType==AnimalData.AnimalType.Bird)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
