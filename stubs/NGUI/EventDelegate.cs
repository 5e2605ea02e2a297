// A stand-in for the NGUI library: EventDelegate, a callback or an inspector-wired target.method.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// In a view: +UIButton onClick=[{mTarget=@"path/to/screen" mMethodName=ClickPlay}] (the object's first script).
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] private MonoBehaviour mTarget;
    [SerializeField] private string mMethodName;
    private Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m == null) return false;
        m.Invoke(mTarget, null);
        return true;
    }

    private bool Same(Callback call) => mCallback != null && mCallback.Equals(call);

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        // A copy, so a callback may change the list while it runs.
        foreach (EventDelegate del in list.ToArray()) del?.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        // As NGUI: the same callback is not added twice.
        foreach (EventDelegate del in list) if (del.Same(callback)) return del;
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }
}
