/// <summary>
/// Stun state (message 2): the animal stops and plays the stun clip, then resumes a flight or an
/// attack run it was stunned in (their Enter with argument 1) or else flees.
/// </summary>
public class Stun : FSMState<Animal>
{
    private int resumeState;

    public Stun(Animal animal)
    {
        Owner = animal;
    }

    public override void Enter(int previousState)
    {
        resumeState = previousState;
        Owner.IsMoveLocked = true;
        Owner.PlayAnim(AnimationType.Stun, 0.2f);
    }

    public override void Notify(int eventId, params object[] args)
    {
        if (eventId == 1)
        {
            SetState((int)Animal.AnimalState.Hit);
        }
    }

    public override void Update()
    {
        if (!Owner.IsAnimDone())
        {
            return;
        }
        if (resumeState == (int)Animal.AnimalState.Flee || resumeState == (int)Animal.AnimalState.AttackRun)
        {
            SetState(resumeState, 1);
        }
        else
        {
            SetState((int)Animal.AnimalState.Flee);
        }
    }
}
