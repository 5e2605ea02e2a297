using UnityEngine;

/// <summary>
/// Alert state (message 0): the animal stands and looks about; when the clip ends it flees, or
/// charges the player if it may attack and is the one nearest (Animal.isCanStartAttack).
/// </summary>
public class Vigilance : FSMState<Animal>
{
    public Vigilance(Animal animal)
    {
        Owner = animal;
    }

    public override void Enter(int previousState)
    {
        Owner.IsMoveLocked = true;
        Owner.PlayAnim(AnimationType.Vigilance, 0.2f);
    }

    public override void Notify(int eventId, params object[] args)
    {
        if (eventId == 1)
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
        if (Owner.IsAnimDone())
        {
            SetState(Owner.AttackPlayer && !Owner.HasLegShot && Animal.isCanStartAttack(Owner) ? (int)Animal.AnimalState.AttackRun : (int)Animal.AnimalState.Flee);
        }
    }
}
