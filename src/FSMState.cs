/// <summary>
/// Base state for StateMachine; Instance is the owner and StateMachine_0 must be set before SetState
/// is called.
/// </summary>
public class FSMState<T>
{
    private T baseObject;

    private StateMachine<T> stateMachine;

    /// <summary>
    /// The lazy shared instance is one per closed generic type T, and ClearInstance makes the next
    /// access build a fresh one.
    /// </summary>
    private static FSMState<T> mInstance;

    public static void ClearInstance()
    {
        mInstance = null;
    }

    public virtual void Enter(int previousState)
    {
    }

    public virtual void Enter(int previousState, params object[] args)
    {
    }

    public virtual void Exit(int nextState)
    {
    }

    public virtual void Notify(int eventId, params object[] args)
    {
    }

    /// <summary>
    /// State ids are plain ints that the machine interprets; a call takes effect within the current
    /// Update.
    /// </summary>
    public void SetState(int state)
    {
        StateMachine_0.SetState(state);
    }

    public void SetState(int state, params object[] args)
    {
        StateMachine_0.SetState(state, args);
    }

    public virtual void Update()
    {
    }

    public static bool Boolean_0
    {
        get { return mInstance != null; }
    }

    public static FSMState<T> FSMState_0
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new FSMState<T>();
            }

            return mInstance;
        }
    }

    public T Prop_0
    {
        get { return baseObject; }
        set { baseObject = value; }
    }

    public StateMachine<T> StateMachine_0
    {
        get { return stateMachine; }
        set { stateMachine = value; }
    }
}
