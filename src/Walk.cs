using UnityEngine;

/// <summary>
/// Walk state: the animal walks along the navigation it is given (a WalkNavigation from Idle),
/// steering clear of the others, and goes back to Idle once it has braked to a stop.
/// </summary>
public class Walk : FSMState<Animal>
{
    public Walk(Animal animal)
    {
        Prop_0 = animal;
    }

    public override void Enter(int previousState)
    {
        Enter(previousState, new WalkNavigation(Prop_0));
    }

    public override void Enter(int previousState, params object[] args)
    {
        // Walkers steer clear of the other animals as fleeing ones do (Flee), so that two do not
        // end up on one spot.
        Prop_0.SetAdjustorNull();
        Prop_0.SetAdjustor(new Adjustor[] { null, new ObjectAdjustor(Prop_0.Single_6 * 2f, ListedUnity<Animal>.List) });
        Prop_0.SettingMovePar(1, (Navigation)args[0]);
        // The gait follows the ground speed (Animal.UpdateAnimSpeed).
        Prop_0.Boolean_1 = true;
        if (previousState == 0 && Prop_0.HasAnim(AnimationType.IdleToWalk))
        {
            Prop_0.PlayAnim(AnimationType.IdleToWalk, 0.2f);
        }
        else
        {
            Prop_0.PlayAnim(AnimationType.Walk, WrapMode.Loop, 0.3f);
        }
    }

    public override void Exit(int nextState)
    {
        Prop_0.Boolean_7 = true;
    }

    public override void Notify(int eventId, params object[] args)
    {
        if (eventId == 0)
        {
            SetState(2);
        }
        else if (eventId == 1)
        {
            SetState(4);
        }
        else if (eventId == 2)
        {
            SetState(10);
        }
    }

    public override void Update()
    {
        if (Prop_0.AnimationType_0 == AnimationType.IdleToWalk && Prop_0.IsAnimDone())
        {
            Prop_0.PlayAnim(AnimationType.Walk, WrapMode.Loop, 0.2f);
        }
        if (Prop_0.Boolean_10 && Prop_0.Single_9 == 0f || Prop_0.Boolean_7)
        {
            if (Prop_0.HasAnim(AnimationType.WalkToIdle))
            {
                SetState(0, (int)AnimationType.WalkToIdle);
            }
            else
            {
                SetState(0);
            }
        }
    }
}
