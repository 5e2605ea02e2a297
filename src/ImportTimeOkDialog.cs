/*
 * Confirmation dialog that takes its title from data[1], plays a tip sound when initialised, and
 * hides box2 below the Low performance level.
 */
using UnityEngine;
using System;

public class ImportTimeOkDialog : UiDialog
{
    public GameObject box2;

    public override void    InitDialog(Action<object> onYes, Action<object> onNo, params object[] data)
    {
        base.InitDialog(onYes, onNo, data);
        // data must hold a string at index 1, or this cast throws.
        LabelTitlel.text = (string)data[1];   
       
        SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.TIPS_SHOW);
    }

    void Start()
    {
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < PerformanceManager.PerformanceLevel.Low)
        {
            box2.SetActiveRecursively(false);
        }
    }

    public override void ClickYes()
    {
        base.ClickYes();
    }
}
