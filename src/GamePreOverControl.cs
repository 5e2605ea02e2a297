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
        if (state == GameInUIManager.State.GamePreOverState)
        {
            SingletonUnity<UITopMenu>.Prop_0.SetEnableOptions(false);
            SingletonUnity<UITopMenu>.Prop_0.ClikcPreOverDialog();
        }
    }

    private void OnDisable()
    {
        if (SingletonUnity<GameInUIManager>.Boolean_0)
        {
            GameInUIManager gameInUIManager = SingletonUnity<GameInUIManager>.Prop_0;
            gameInUIManager.action_0 = (Action<GameInUIManager.State>)Delegate.Remove(gameInUIManager.action_0, new Action<GameInUIManager.State>(this.EnterState));
        }
    }

    private void OnEnable()
    {
        if (SingletonUnity<GameInUIManager>.Boolean_0)
        {
            GameInUIManager gameInUIManager = SingletonUnity<GameInUIManager>.Prop_0;
            gameInUIManager.action_0 = (Action<GameInUIManager.State>)Delegate.Combine(gameInUIManager.action_0, new Action<GameInUIManager.State>(this.EnterState));
        }
    }
}
