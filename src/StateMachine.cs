/// <summary>
/// Runs one FSMState at a time out of a fixed table of ids. SetState exits the current state with
/// the next id, then enters the new one with the previous id (-1 for the first), at once.
/// </summary>
public class StateMachine<T>
{
    public int mCurrentId = -1;

    private readonly T owner;

    private readonly FSMState<T>[] states;

    private FSMState<T> currentState;

    public StateMachine(T owner, int capacity)
    {
        this.owner = owner;
        this.states = new FSMState<T>[capacity];
    }

    public int CurrentId
    {
        get { return mCurrentId; }
    }

    public FSMState<T> CurrentState
    {
        get { return currentState; }
    }

    public void AddState(FSMState<T> state, int id)
    {
        state.Owner = owner;
        state.Machine = this;
        states[id] = state;
    }

    public void SetState(int id)
    {
        ChangeState(id, null);
    }

    public void SetState(int id, params object[] args)
    {
        ChangeState(id, args);
    }

    public void Notify(int eventId, params object[] args)
    {
        if (currentState != null)
        {
            currentState.Notify(eventId, args);
        }
    }

    public void Update()
    {
        if (currentState != null)
        {
            currentState.Update();
        }
    }

    private void ChangeState(int id, object[] args)
    {
        int previousId = mCurrentId;
        if (currentState != null)
        {
            currentState.Exit(id);
        }
        mCurrentId = id;
        currentState = states[id];
        if (args == null)
        {
            currentState.Enter(previousId);
        }
        else
        {
            currentState.Enter(previousId, args);
        }
    }
}
