/*
 * Animal reaction state. An animal flagged AttackPlayer turns to face the camera, settles into
 * idle, then starts AttackRun once no listed animal is engaged; any other animal plays a hit clip
 * and then flees. Enter chooses the branch and sets the timers, and Update steps through the
 * turn-then-wait phases.
 */
using UnityEngine;
using System;

public class Hit : FSMState<Animal>
{
	private	Quaternion	mOldRotation	=	Quaternion.identity;
	private Quaternion	mDesRotation	=	Quaternion.identity;
	private	float		mMaxRotationTime;

	private	float		mRotationTime	=	0;
	private	float		mWaiteIdleTime	=	0;
	/// <summary>
	/// 0 while turning toward the camera; 1 while waiting out the idle clip or retrying the attack
	/// check.
	/// </summary>
	private	int			mHitState		=	0;

    private bool mIsPlayTurning;
    private Animal Animal { get { return Owner; } set { Owner = value; } }
	
	public Hit(Animal animal)
	{
		Animal	=	animal;	
	}

	public override	void	Enter(int prevState)
	{	
		mHitState	=	0;
		
		if( Animal.AttackPlayer)
		{
			mIsPlayTurning	=	true;
			mOldRotation	=	Animal.transform.rotation;

			Vector3	toCamera	=	SingletonUnity<PlayerCamera>.Instance.transform.position - Animal.HeadPosition;
			mDesRotation		=	Quaternion.LookRotation(toCamera,Vector3.up);

			// Turn duration is the angle divided by 180, but never less than 0.5 s. For example,
			// 180 degrees gives 1 s, 90 degrees gives 0.5 s, and 45 degrees gives 0.25, which is
			// raised to 0.5.
			mMaxRotationTime	=	Mathf.Max(Quaternion.Angle(mOldRotation,mDesRotation) / 180,0.5f);

			// The sign of the cross product's y picks the turn clip: a negative value means the
			// camera lies to the left of the animal's forward direction.
			Vector3 cross = Vector3.Cross(Animal.transform.forward, toCamera);
			if (cross.y < 0)
			{	
                Animal.PlayAnim(AnimationType.TurnLeft, WrapMode.ClampForever, 0.2f);
			}
			else
			{
                Animal.PlayAnim(AnimationType.TurnRight, WrapMode.ClampForever, 0.2f);
			}

			// Stretches the turn clip to fit the rotation time; a 1.2 s clip over a 0.6 s turn
			// plays at speed 2.
			float	turnAnimSpeed	=	Animal.GetAnimLength() / mMaxRotationTime;
			
			Animal.SetPlayAnimSpeed(turnAnimSpeed);
			
			mRotationTime	=	0;
		}
		else
		{
			if( Animal.HasLegShot)
			{
				Animal.PlayAnim(AnimationType.HitToWound);
			}
			else
			{
				Animal.PlayAnim(AnimationType.HitToRun,WrapMode.Once);
			}

			mIsPlayTurning = false;
		}
	}

	/// <summary>
	/// Only one animal attacks at a time: returns false while another listed animal charges or
	/// attacks the player (or the level has ended), so two attackers never run into one spot.
	/// </summary>
	public 	bool IsStartAttacking()
	{
		for(int i = 0;i<ListedUnity<Animal>.List.Count;i ++)
		{	
			if(ListedUnity<Animal>.List[i].IsAttackEngaged)
			{	
				return false;
			}
		}
		
		return true;
	}

	public	override	void Notify(int message,params object[] objectData)
	{
		if( message == 2)
		{
			SetState((int)Animal.AnimalState.Stun);
			return;
		}
	}

	public	override	void Update()
	{
		
		if ( mIsPlayTurning)
		{
		    if (mHitState == 0)
		    {
		        mRotationTime += Time.deltaTime;

		        if (mRotationTime >= mMaxRotationTime)
		        {
		            Animal.PlayAnim(AnimationType.TurnToIdle, WrapMode.Loop);
		            mWaiteIdleTime = Animal.GetAnimLength()*0.80f;
		            mHitState = 1;
		        }
		    }
		    else if (mHitState == 1)
		    {
		        mWaiteIdleTime -= Time.deltaTime;

		        if (mWaiteIdleTime <= 0)
		        {
		            if (IsStartAttacking())
		            {
		                SetState((int)Animal.AnimalState.AttackRun);
		            }
		            else
		            {
		                // While another animal is engaged, waits a random 0.5 to 1 s before
		                // checking again.
		                mWaiteIdleTime = UnityEngine.Random.Range(0.5f, 1f);
		            }
		        }
		    }

		    // The clamped ratio holds the rotation at mDesRotation once mRotationTime reaches
		    // mMaxRotationTime, which is also the case throughout phase 1.
		    Animal.transform.rotation = Quaternion.Slerp(mOldRotation, mDesRotation,
		        MathUtil.SmoothLerp(0, 1, Mathf.Clamp01(mRotationTime/mMaxRotationTime)));

		    Animal.UpdateGround();
		}
		else
		{
			// Leaves for Flee once the hit clip is 80% done.
			if( Animal.CurrentAnimState.normalizedTime > 0.80f )
			{
				SetState((int)Animal.AnimalState.Flee);
			}
		}
	}
}
