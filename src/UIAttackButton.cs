/*
 * Runs a timed tap prompt as a state machine driven by Update and ClickButton. ShowDialog arms it;
 * Update then waits out the delay, shrinks the ring with constant acceleration (state 0) and then
 * linearly (state 1). A tap in state 1 or 5 plays the success particle, reports to
 * gameInAttackControl and runs the grow-and-fade of state 3. If state 1 runs out, the break sprite
 * shows, the ring fades in state 2 and AttackFailure is reported. mTimer is shared by every phase
 * and is reset at each transition.
 */
using UnityEngine;

public class UIAttackButton : MonoBehaviour {


    public UISprite[] ShowSprite;
    public UIWidget[] Container;

    public Transform ChangeTransform;

    public Transform ShowTransform;
    public GameInAttackControl gameInAttackControl;

    float changeWaitTime = 0f;
    float changeMaxTime;
    float mChangeMaxTime;
    float mLineTime;
    float mChangeScale;
    float mAcceleration;
    float mBeginScale = 1f;
    float mEndScale = 0.62f;
    float mTimer;
    float mTempScale;
    float mAlpha = 1f;
    /// <summary>
    /// Set only by ShowDialog, true when it got no start delay; in the helper's attack state this
    /// lets Update run, and state 0 hands over to state 5 instead of 1.
    /// </summary>
    bool hasAimState = false;
    Vector3 mBeginPos = Vector3.one;
    float CircleScale = 0.3f;
    /// <summary>
    /// -2 and 4 have no case in Update, so the prompt stays idle in them; -2 holds until ShowDialog
    /// runs.
    /// </summary>
    int State = -2;
    public ParticleSystem buttonClickOkParticle;

    public ParticleSystem buttonClickNoParticle;

    public void ClickButton()
    {
        // States 1 and 5 are the hit window; a tap in any state other than these and 0 does
        // nothing.
        if ((State == 1) || (State == 5))
        {
            // In the helper's attack state, the aimed animal's Attack state gets its animation
            // speed restored before the hit is reported.
            if (SingletonUnity<GameHelperManager>.Instance.GetAttackState()&&
                hasAimState)
            {
                Attack attack = SingletonUnity<GameInUIManager>.Instance.AttackAnimal.CurrentState as Attack;
                if (attack != null)
                {
                    attack.ReturnAnimaSpeed();
                }
            }  
            buttonClickOkParticle.gameObject.SetActive(true);
            buttonClickOkParticle.Play();
            buttonClickOkParticle.transform.position = this.transform.position;
            State = 3;
            gameInAttackControl.ButtonClick();
            gameInAttackControl.AttackSucceed();
            // Mirrors the hidden inner widget. mTimer restarts at 0 so state 3 can grow it
            // from 0 to 1.
            Container[1].alpha = 0f;
            mTimer = 0f;
        }
        else if ((State == 0))
        {
            // A tap during the state 0 shrink moves to state 1 with no line time left, so the next
            // Update takes the break branch and reports failure; in the helper's attack state the
            // early tap is ignored.
            if (!SingletonUnity<GameHelperManager>.Instance.GetAttackState())
            {
                mLineTime = 0f;
                State = 1;
            }
            else
            {
                return;
            }
        }
    }

    public void CloseDialog()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void ShowDialog(Vector3 Location,float beginWaitTime,float needHoldTime,float waitTime)
    {
        State = -1;
        mBeginPos = Location;
        changeWaitTime = beginWaitTime;
        changeMaxTime = needHoldTime;
        mLineTime = waitTime;
        // Makes 1 - 0.5*a*t*t reach mEndScale exactly at t = changeMaxTime: with a 1 s hold, a =
        // 2*0.38/1 = 0.76, so the scale is 0.905 at 0.5 s and 0.62 at 1 s. A hold of 0 gives
        // infinite acceleration, and state 0 ends on its first frame.
        mAcceleration = 2f * (mBeginScale - mEndScale) / (changeMaxTime * changeMaxTime);
        NGUITools.SetActive(this.gameObject, true);
        transform.localPosition = mBeginPos;
        ShowSprite[0].spriteName = "UI_touchring_1";
        Container[0].alpha = 0f;
        Container[1].alpha = 0f;
        buttonClickOkParticle.gameObject.SetActive(false);
        buttonClickNoParticle.gameObject.SetActive(false);
        ChangeTransform.localScale = new Vector3(mBeginScale, mBeginScale, mBeginScale);
        ShowTransform.localScale = Vector3.one;
       hasAimState = beginWaitTime <= 0;
    }
    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        // Freezes the whole prompt while the helper's attack state is on, unless this prompt was
        // shown with no start delay.
        if (SingletonUnity<GameHelperManager>.Instance.GetAttackState() && !hasAimState)
        {
            return;
        }
     
        switch (State)
        {
            case -1:
                changeWaitTime -= Time.deltaTime;
                if (changeWaitTime <= 0f)
                {
                    Container[0].alpha = 1f;
                    Container[1].alpha = 1f;
                    mTimer = 0;
                    State = 0;
                }
                break;
            case 0:
                mTimer += Time.deltaTime;
                mTempScale = mBeginScale - 0.5f * mTimer * mTimer * mAcceleration;
                ChangeTransform.transform.localScale = new Vector3(mTempScale, mTempScale, mTempScale);
                // Fades the outer ring from 1 to 0.6 over the hold time; states 2 and 3 later fade
                // from the value left in mAlpha.
                mAlpha = 1f - Mathf.Clamp01(mTimer / changeMaxTime) * 0.4f;
                Container[0].alpha = mAlpha;
                if ((mTimer >= changeMaxTime) || (mTempScale <= mEndScale))
                {
                    ChangeTransform.transform.localScale = new Vector3(mEndScale, mEndScale, mEndScale);
                    // Linear rate for state 1 from 0.62 down to CircleScale 0.3; for example, a 2
                    // s line time gives 0.32/2 = 0.16 per second.
                    mChangeScale = (mEndScale - CircleScale) / mLineTime;
                    if (SingletonUnity<GameHelperManager>.Instance.GetAttackState() && hasAimState)
                    {
                        State = 5;
                    }
                    else
                    {
                        State = 1;
                    }
                    mTimer = 0f;
                }
                break;
            case 1:
                mTimer += Time.deltaTime;
                mLineTime -= Time.deltaTime;
                mTempScale = mEndScale - mChangeScale * mTimer;
                ChangeTransform.transform.localScale = new Vector3(mTempScale, mTempScale, mTempScale);
                // The hit window ends at whichever comes first: the line time running out or the
                // ring reaching 0.3.
                if ((mLineTime <= 0f) || (mTempScale <= CircleScale))
                {
                    State = 2;
                    // mTimer now counts down from 1, so the break fades the ring over one second.
                    mTimer = 1f;
                    ShowSprite[0].spriteName = "UI_touchring_break";
                    mAlpha = Container[0].alpha;
                    Container[1].alpha = 0f;
                    buttonClickNoParticle.gameObject.SetActive(true);
                    buttonClickNoParticle.Play();
                    buttonClickNoParticle.transform.position = this.transform.position;
                }
                break;
            case 2:
                mTimer -= Time.deltaTime;
                Container[0].alpha = mAlpha * mTimer;
                if (mTimer <= 0f)
                {
                    gameInAttackControl.AttackFailure();
                    State = 4;
                }
                break;
            case 3:
                mTimer += Time.deltaTime;
                // Clamped so the last frame draws scale 2 and, starting from an alpha of 0.6, a
                // fully transparent ring.
                if (mTimer > 1f)
                {
                    mTimer = 1f;
                    State = -2;
                }
                ShowTransform.localScale = new Vector3(mTimer + 1f, mTimer + 1f, mTimer + 1f);
                Container[0].alpha = mAlpha - mTimer * 0.6f;
                break;
            case 5:
                // Every frame, state 5 calls ShowAttack with this position until a tap moves the
                // prompt to state 3.
                SingletonUnity<GameHelperManager>.Instance.ShowAttack(this.transform.localPosition);
                break;
        }
    }
}
