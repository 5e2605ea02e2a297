// A stand-in for the Cytaren ad SDK: no interstitial is shown, a rewarded video counts as watched, toasts go to the log.
using System;
using UnityEngine;

public class CytarenSdk
{
    public static readonly CytarenSdk Instance = new CytarenSdk();

    public void ShowInterstitial() { }

    public static void PlayVideo(Action onRewarded)
    {
        Debug.Log("CytarenSdk: rewarded video watched");
        onRewarded?.Invoke();
    }

    public static void showToast(string text)
    {
        Debug.Log("CytarenSdk toast: " + text);
    }
}
