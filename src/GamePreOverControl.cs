/*
 * Reacts to the in-game UI entering its pre-over state by turning off the top menu options and
 * opening the pre-over dialog. It subscribes to GameInUIManager.EnterState while enabled and
 * unsubscribes when disabled, each only if that manager exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamePreOverControl : MonoBehaviour
{
    private int count;

    public GamePreOverControl()
    {
    }

    private void EnterState(GameInUIManager.State state)
    {
        // Other states are ignored.
        if (state == GameInUIManager.State.GamePreOverState)
        {
            SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
            SingletonUnity<UITopMenu>.Instance.ClikcPreOverDialog();
        }
    }

    private void OnDisable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager gameInUIManager = SingletonUnity<GameInUIManager>.Instance;
            // A new delegate for this instance and method compares equal to the one combined in
            // OnEnable, so this removes it.
            gameInUIManager.EnterState = (Action<GameInUIManager.State>)Delegate.Remove(gameInUIManager.EnterState, new Action<GameInUIManager.State>(this.EnterState));
        }
    }

    private void OnEnable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager gameInUIManager = SingletonUnity<GameInUIManager>.Instance;
            gameInUIManager.EnterState = (Action<GameInUIManager.State>)Delegate.Combine(gameInUIManager.EnterState, new Action<GameInUIManager.State>(this.EnterState));
        }
    }
}
