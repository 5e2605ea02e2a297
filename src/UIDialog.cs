/*
 * Reusable yes/no dialog whose texts are chosen by a type number passed first in InitDialog's
 * params. Either button destroys the dialog, calls its callback with the type boxed as object, and
 * removes that type from MenuUIManager when one exists. The methods are virtual so subclasses can
 * replace them.
 */
using UnityEngine;
using System;

public class UiDialog : MonoBehaviour
{
    public UILabel LabelTitlel;
    public UILabel LabelContent;
    public UILabel OkLabel;
    public UILabel CancelLabel;

    Action<object> CallBackEvent;
    Action<object> CallBackEventFalse;
    int mType;
    public virtual void ClickNo()
    {
        // Destroy is deferred to the end of the frame, so the callback and the removal below still
        // run.
        Destroy(gameObject);
        if (CallBackEventFalse != null)
        {
            CallBackEventFalse(mType);
        }

        // This guard lets the dialog close in scenes without a MenuUIManager.
        if (SingletonUnity<MenuUIManager>.HasInstance)
        {
            SingletonUnity<MenuUIManager>.Instance.RemoveDialog(mType);
        }
    }

    public virtual void ClickYes()
    {
        Destroy(gameObject);
        if (CallBackEvent != null)
        {
            CallBackEvent(mType);
        }

        if (SingletonUnity<MenuUIManager>.HasInstance)
        {
            SingletonUnity<MenuUIManager>.Instance.RemoveDialog(mType);
        }
    }

    /// <summary>
    /// Null callbacks leave earlier ones in place, so a reinitialized dialog keeps the callbacks
    /// from a previous call.
    /// </summary>
    public virtual void InitDialog(Action<object> onYes, Action<object> onNo, params object[] param)
    {
        if (onYes != null)
        {
            CallBackEvent = onYes;
        }

        if (onNo != null)
        {
            CallBackEventFalse = onNo;
        }

        // param[0] must be a boxed int: another type throws InvalidCastException, and an empty
        // array throws IndexOutOfRangeException.
        mType = (int)param[0];
        NGUITools.SetActive(this.gameObject, true);
        // Only types 0, 1, 11 and 12 set texts; any other type keeps what the labels already show.
        switch (mType)
        {
            case 0:
                LabelTitlel.text = LocalizationText.GetLocalizeTextByKey("NetworkError");
                LabelContent.text = LocalizationText.GetLocalizeTextByKey("NetworkErrorTips");
                OkLabel.text = LocalizationText.GetLocalizeTextByKey("BtnRetry");
                CancelLabel.text = LocalizationText.GetLocalizeTextByKey("BtnCancel");
                break;
            case 1:
                LabelTitlel.text = LocalizationText.GetLocalizeTextByKey("NewMissionsUnlocked");
                LabelContent.text = LocalizationText.GetLocalizeTextByKey("NewMissionsUnlockedTips");
                OkLabel.text = LocalizationText.GetLocalizeTextByKey("BtnOk");
                CancelLabel.text = LocalizationText.GetLocalizeTextByKey("BtnCancel");
                break;
            case 11:
                LabelTitlel.text = LocalizationText.GetLocalizeTextByKey("Notification");
                LabelContent.text = LocalizationText.GetLocalizeTextByKey("NotificationHuntPassFull");
                OkLabel.text = LocalizationText.GetLocalizeTextByKey("BtnYes");
                CancelLabel.text = LocalizationText.GetLocalizeTextByKey("BtnNo");
                break;
            case 12:
                LabelTitlel.text = LocalizationText.GetLocalizeTextByKey("Notification");
                LabelContent.text = LocalizationText.GetLocalizeTextByKey("NotificationUpgradeFinished");
                OkLabel.text = LocalizationText.GetLocalizeTextByKey("BtnYes");
                CancelLabel.text = LocalizationText.GetLocalizeTextByKey("BtnNo");
                break;
        }
    }
}
