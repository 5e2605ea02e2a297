/// <summary>
/// Base state for StateMachine, acting on its Owner; Machine must be set before SetState
/// is called.
/// </summary>
public class FSMState<T>
{
    private T baseObject;

    private StateMachine<T> stateMachine;

    /// <summary>
    /// One instance per closed generic type T. Instance creates it lazily and ClearInstance drops
    /// it.
    /// </summary>
    private static FSMState<T> mInstance;

    public static void ClearInstance()
    {
        mInstance = null;
    }

    /// <summary>
    /// Both Enter overloads and Exit, Notify and Update do nothing here, so subclasses override
    /// only the hooks they need.
    /// </summary>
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

    public void SetState(int state)
    {
        Machine.SetState(state);
    }

    public void SetState(int state, params object[] args)
    {
        Machine.SetState(state, args);
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Lets callers test for the shared instance without making Instance create one.
    /// </summary>
    public static bool HasInstance
    {
        get { return mInstance != null; }
    }

    /// <summary>
    /// Builds a plain FSMState&lt;T&gt;, leaving Owner and Machine at their defaults.
    /// </summary>
    public static FSMState<T> Instance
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

    public T Owner
    {
        get { return baseObject; }
        set { baseObject = value; }
    }

    public StateMachine<T> Machine
    {
        get { return stateMachine; }
        set { stateMachine = value; }
    }
}
