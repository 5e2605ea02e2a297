/*
 * Splash step: waits GameManger's wait time, or 0.5 s when that is zero or negative, then starts
 * the menu music looping and switches MenuUIManager to the main menu state.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILoading : MonoBehaviour
{
    bool hasFinished= false;
    bool hasCallMenu = false;

    float DownMaxWaitTime = 4f;
    float waitTime = 1f;
    float mTempTime = 0f;

    List<AssetBase> mResCreator;

    Vector3 cameraPosition = new Vector3(-3.155223f, 0.7630245f, 1.417437f);

    Vector3 cameraRotation = new Vector3(359.9283f, 222.3534f, 88.88901f);

    void EnterMainMenu()
    {
        SingletonDontDestoryUnity<AudioManager>.Instance.PlayMusic(AudioManager.BG_MUSIC_MENU, true, 1f);
        SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.MainMenuState);
    }

    void Start()
    {
        waitTime = SingletonDontDestoryUnity<GameManger>.Instance.WaitTime();
        if (waitTime <= 0f)
        {
            waitTime = 0.5f;
        }
        if (waitTime > 0f)
        {
            // Invoke finds EnterMainMenu by its name, so the string and the method name must
            // match.
            Invoke("EnterMainMenu", waitTime);
        }
        else
        {
            EnterMainMenu();
        }
        mTempTime = 0f;
    }
}
