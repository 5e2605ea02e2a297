/*
 * AI trigger with no setup whose Evaluate always returns true.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerSkeleton : BaseTrigger
{
    protected override void Init()
    {
    }

    protected override bool Evaluate(AIBehaviors fsm)
    {
        return true;
    }
}
