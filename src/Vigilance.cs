using UnityEngine;

/// <summary>
/// Alert state (message 0): the animal stands and looks about; when the clip ends it flees, or
/// charges the player if it may attack and is the one nearest (Animal.isCanStartAttack).
/// </summary>
public class Vigilance : FSMState<Animal>
{
    public Vigilance(Animal animal)
    {
        Prop_0 = animal;
    }

    public override void Enter(int previousState)
    {
        Prop_0.Boolean_7 = true;
        Prop_0.PlayAnim(AnimationType.Vigilance, 0.2f);
    }

    public override void Notify(int eventId, params object[] args)
    {
        if (eventId == 1)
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
        if (Prop_0.IsAnimDone())
        {
            SetState(Prop_0.AttackPlayer && !Prop_0.Boolean_0 && Animal.isCanStartAttack(Prop_0) ? 6 : 3);
        }
    }
}
