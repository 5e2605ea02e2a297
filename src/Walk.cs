using UnityEngine;

/// <summary>
/// Walk state: the animal walks along the navigation it is given (a WalkNavigation from Idle),
/// steering clear of the others, and goes back to Idle once it has braked to a stop.
/// </summary>
public class Walk : FSMState<Animal>
{
    public Walk(Animal animal)
    {
        Owner = animal;
    }

    public override void Enter(int previousState)
    {
        Enter(previousState, new WalkNavigation(Owner));
    }

    public override void Enter(int previousState, params object[] args)
    {
        // Walkers steer clear of the other animals as fleeing ones do (Flee), so that two do not
        // end up on one spot.
        Owner.SetAdjustorNull();
        Owner.SetAdjustor(new Adjustor[] { null, new ObjectAdjustor(Owner.Radius * 2f, ListedUnity<Animal>.List) });
        Owner.SettingMovePar(1, (Navigation)args[0]);
        // The gait follows the ground speed (Animal.UpdateAnimSpeed).
        Owner.IsAnimSpeedSynced = true;
        if (previousState == (int)Animal.AnimalState.Idle && Owner.HasAnim(AnimationType.IdleToWalk))
        {
            Owner.PlayAnim(AnimationType.IdleToWalk, 0.2f);
        }
        else
        {
            Owner.PlayAnim(AnimationType.Walk, WrapMode.Loop, 0.3f);
        }
    }

    public override void Exit(int nextState)
    {
        Owner.IsMoveLocked = true;
    }

    public override void Notify(int eventId, params object[] args)
    {
        if (eventId == NotifierEvent.DirectDetection)
        {
            SetState((int)Animal.AnimalState.Alert);
        }
        else if (eventId == 1)
        {
            SetState((int)Animal.AnimalState.Hit);
        }
        else if (eventId == 2)
        {
            SetState((int)Animal.AnimalState.Stun);
        }
    }

    public override void Update()
    {
        if (Owner.CurrentAnimType == AnimationType.IdleToWalk && Owner.IsAnimDone())
        {
            Owner.PlayAnim(AnimationType.Walk, WrapMode.Loop, 0.2f);
        }
        if (Owner.IsBraking && Owner.Speed == 0f || Owner.IsMoveLocked)
        {
            if (Owner.HasAnim(AnimationType.WalkToIdle))
            {
                SetState((int)Animal.AnimalState.Idle, (int)AnimationType.WalkToIdle);
            }
            else
            {
                SetState((int)Animal.AnimalState.Idle);
            }
        }
    }
}
