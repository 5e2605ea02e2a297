/// <summary>
/// Stun state (message 2): the animal stops and plays the stun clip, then resumes a flight or an
/// attack run it was stunned in (their Enter with argument 1) or else flees.
/// </summary>
public class Stun : FSMState<Animal>
{
    private int resumeState;

    public Stun(Animal animal)
    {
        Prop_0 = animal;
    }

    public override void Enter(int previousState)
    {
        resumeState = previousState;
        Prop_0.Boolean_7 = true;
        Prop_0.PlayAnim(AnimationType.Stun, 0.2f);
    }

    public override void Notify(int eventId, params object[] args)
    {
        if (eventId == 1)
        {
            SetState(4);
        }
    }

    public override void Update()
    {
        if (!Prop_0.IsAnimDone())
        {
            return;
        }
        if (resumeState == 3 || resumeState == 6)
        {
            SetState(resumeState, 1);
        }
        else
        {
            SetState(3);
        }
    }
}
