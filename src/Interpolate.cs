/*
 * Moves a float from a start value to an end value over a set duration, along one of three
 * quadratic easing curves chosen in the constructor. InterpTo resets the run, each Update advances
 * it by a time step, and GetValue reads the current value. The final step snaps to the end value,
 * so isDone can test for an exact match.
 */
using UnityEngine;
using System;

public class Interpolate
{
    private InterpolateType type;

    private Func<float, float> func;

    private float startPoint;

    private float endPoint;

    private float step;

    private float sizeToShift;

    private float time;

    private float valueInterpolated;

    public bool isDone()
    {
        return Mathf.Abs(valueInterpolated - endPoint) <= float.Epsilon;
    }

    public void SetDone()
    {
        valueInterpolated = endPoint;
    }

    public static float EaseBetween(float value)
    {
        if (value <= 0f)
        {
            return 0f;
        }
        if (value >= 1f)
        {
            return 1f;
        }
        // Quadratic ease-in-out: 0.25 maps to 0.125 and 0.75 maps to 0.875; inputs outside 0..1
        // are clamped.
        if (value <= 0.5f)
        {
            return 2f * value * value;
        }
        else
        {
            value = 1f - value;
            return 1f - 2f * value * value;
        }
    }
    public static float EaseFrom(float value)
    {
        // For inputs in 0..1 this reduces to value squared, an ease-in: 0.5 gives 0.25.
        return EaseBetween(value * 0.5f) * 2.0f;
    }
    public static float EaseTo(float value)
    {
        // Mirror of EaseFrom, equal to 1 − (1 − v)², an ease-out: 0.5 gives 0.75.
        return 1.0f - EaseFrom(1.0f - value);
    }

    public Interpolate(InterpolateType _type)
    {
        // Only these three types set func, which Update calls.
        switch (_type)
        {
            case InterpolateType.EASE_TO:
                func = EaseTo;
                break;

            case InterpolateType.EASE_FROM:
                func = EaseFrom;
                break;

            case InterpolateType.EASE_BETWEEN:
                func = EaseBetween;
                break;
        }
    }

    public void InterpTo(float _startPoint, float _endPoint, float _time)
    {
        this.startPoint = _startPoint;
        this.endPoint = _endPoint;
        this.time = _time;
        this.step = 0f;
        this.valueInterpolated = _startPoint;
        this.sizeToShift = endPoint - startPoint;
    }

    public float GetValue()
    {
        return valueInterpolated;
    }

    public float GetEnd()
    {
        return endPoint;
    }

    public float GetNormalize()
    {
        return Mathf.Clamp01(step / time);
    }

    public float GetTime()
    {
        return step;
    }

    public void Update(float dt)
    {
        // Once step reaches time, further calls change nothing, and with a zero time no step is
        // ever taken. Example: 0 to 10 over 2 s with EASE_BETWEEN and dt 0.5 gives step 0.5, eased
        // value 0.125 and result 1.25.
        if (step < time)
        {
            step += dt;
            if (step > time)
            {
                step = time;
            }
            float normalizedValue = func(step / time);
            valueInterpolated = step >= time ? endPoint : startPoint + sizeToShift * normalizedValue;
        }
    }
}
