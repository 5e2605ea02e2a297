// A stand-in for the NGUI library: UITweener and the alpha tween, run by the frame loop over their duration.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mStarted;
    private float mStartTime;
    private float mFactor;
    private float mAmountPerDelta = 1f;

    private float amountPerDelta => Mathf.Sign(mAmountPerDelta) * (duration > 0f ? 1f / duration : 1000f);

    private void Start() { Update(); }

    // Played once on real time (as NGUI's default style and ignoreTimeScale, which no caller changes).
    private void Update()
    {
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = RealTime.time + delay;
        }
        if (RealTime.time < mStartTime) return;
        mFactor += amountPerDelta * RealTime.deltaTime;
        if (duration == 0f || mFactor > 1f || mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor);
            enabled = false;
            // Unlike NGUI, which sets UITweener.current to the finishing tween while its
            // onFinished callbacks run, this stub keeps no current tween, so a callback cannot ask
            // which tween has just ended.
            EventDelegate.Execute(onFinished);
        }
        else
        {
            OnUpdate(mFactor);
        }
    }

    public void Play(bool forward = true)
    {
        mAmountPerDelta = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        OnUpdate(mFactor);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        float value = Mathf.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = value;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = value;
    }
}
