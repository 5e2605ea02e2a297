/*
 * Drives a time-freeze effect level from the zombie motion speed of an IZombieEnvironment, taken
 * from the SnipUIManager or, failing that, the EndlessSniperUIManager on the same object. Update
 * runs a three-state machine over alpha: Static moves to Increase once zombieMotionSpeed drops
 * below 1, and Increase moves to Decrease when alpha passes maxAlpha. Decrease returns to Increase
 * below minAlpha while motion is still slowed, or to Static once alpha falls under zero.
 */
using UnityEngine;

public class TimeFreezeFXController : MonoBehaviour {
    public IZombieEnvironment iZombieEnvironment;
    public float maxAlpha = 2;
    public float minAlpha = 0.5f;
    public float speed = 5;

    enum State
    {
        Static,
        Increase,
        Decrease
    }

    State state;

    float alpha { get { return 0; } set { } }
	// Use this for initialization
	void Start () {
	    if (GetComponent<SnipUIManager>() != null)
	    {
            iZombieEnvironment = GetComponent<SnipUIManager>().playerPropsManager;
	    }
	    else
	    {
	        iZombieEnvironment = GetComponent<EndlessSniperUIManager>().endlessSniperController;
	    }
        alpha = 0;
	    state = State.Static;
	}
	
	// Update is called once per frame
	void Update ()
	{
        //动作开始
        if (state == State.Static && iZombieEnvironment.zombieMotionSpeed<1)
	    { 
            state=State.Increase;
	    }

        //动作加速阶段，显示效果越来越强
	    if (state == State.Increase)
	    {
	        alpha += speed * Time.deltaTime;
            if (alpha > maxAlpha)
            {
                alpha = maxAlpha;
                state = State.Decrease;
            }
	    }

        //动作减速阶段，显示效果越来越弱
	    if (state == State.Decrease)
	    {
	        alpha -= speed * Time.deltaTime;
            if (alpha < minAlpha && iZombieEnvironment.zombieMotionSpeed < 1)
            {
                alpha = minAlpha;
                state = State.Increase;
            }
            else if(alpha<0)
	        {
	            alpha = 0;
                state = State.Static;
	        }
	    }
	}
}
