/*
 * Idle state for an Animal. Each frame it first pushes an animal that is too close to another into
 * Walk. Otherwise, whenever the current clip ends, it picks a random idle variant, or a walk when
 * the animal is neither IsStay nor isShowCaseAnimal. After a variant, mIdleTime returns it to
 * Idle1, and Notify moves it to Alert, Hit or Stun.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Idle : FSMState<Animal>
{
    /// <summary>
    /// True while an Idle2 to Idle4 variant plays; the next finished clip then goes back to Idle1.
    /// </summary>
    private	bool		mIdleTime;
    private	float		mTimeStart;
    private Animal Animal { get { return Owner; } set { Owner = value; } }

    public	Idle(Animal animal)
    {
        Animal 	= animal;
    }

    public override void Enter(int prevState)
    {
        Animal.PlayAnim(AnimationType.Idle1, WrapMode.ClampForever).speed = UnityEngine.Random.Range(0.9f, 1.1f);
		mTimeStart = Time.time;
        Animal.IsAnimSpeedSynced = false;
        mIdleTime = false;

		// Reseeds Unity's global random generator, which affects every other caller of
		// UnityEngine.Random. The cast keeps only the low 32 bits of the tick count.
		UnityEngine.Random.seed = (int)DateTime.UtcNow.Ticks;
    }

    public	override	void	Enter(int prevState,params object[] objectData)
    {	
        // objectData[0] must hold a boxed AnimationType or int; it picks the starting clip in
        // place of Idle1.
        Animal.PlayAnim((AnimationType)(int)objectData[0], WrapMode.ClampForever).speed = UnityEngine.Random.Range(0.9f, 1.1f);
		mTimeStart = Time.time;
		Animal.IsAnimSpeedSynced = false;
        mIdleTime = false;
    }
	
	public override void Exit(int nextState)
	{

	}
	
	bool	isNearWithOther()
	{
		int	i	=	0;
		// Checks neighbours in the LastNode list when the animal has one, otherwise every listed
		// animal.
		List<Animal>	animals	=	Animal.LastNode ==null ?ListedUnity<Animal>.List :Animal.LastNode.AnimalList;

        i = 0;
		for(;i < animals.Count;i ++)
		{
			if(animals[i] != Animal)
			{
				Vector3	offset	=	animals[i].HeadPosition - Animal.HeadPosition;
				float	sqrDistance	=	offset.sqrMagnitude;
				// Two animals count as near when their heads are closer than 75% of their summed
				// radii; comparing squared values avoids a square root. For example, radii 1 and 2
				// give a limit of 2.25, squared 5.0625.
				float	nearDistance	=	(animals[i].Radius + Animal.Radius)*0.75f;
				float	sqrNearDistance		=	nearDistance*nearDistance;
				
				if(sqrDistance < sqrNearDistance)
				{
					return	true;	
				}
			}
		}
		
		return	false;
	}
	
	public override void Notify(int message,params object[] objectData)
	{
		switch(message)
		{
			case NotifierEvent.DirectDetection:
			{
				SetState((int)Animal.AnimalState.Alert);
			}break;
			case 1:
			{
				SetState((int)Animal.AnimalState.Hit);
			}break;
			case 2:
			{
				SetState((int)Animal.AnimalState.Stun);
			}break;
		}
	}

	void PlayAnim(AnimationType animationType)
    {
        Animal.PlayAnim(animationType, WrapMode.ClampForever).speed = UnityEngine.Random.Range(0.9f, 1.1f);
		mTimeStart = Time.time;
        Animal.IsAnimSpeedSynced = false;
    }

	public override void Update()
	{
		if(isNearWithOther())
		{
			object[]	objectData	=	new object[1]{new WalkNavigation(Animal)};
			SetState((int)Animal.AnimalState.Walk,objectData);
		}
		else
        {
            int choiceCount = 3;
            // Range with int bounds excludes the upper one, so a roll is 0 to 2 (idle variants
            // only), or 0 to 3 when walking is allowed.
            if (!Animal.IsStay && !Animal.isShowCaseAnimal) choiceCount = 4;
		    if (mIdleTime)
		    {
		        if (Animal.IsAnimDone())
		        {
                    PlayAnim(AnimationType.Idle1);
		            mIdleTime = false;
		        }
		    }
		    else
		    {
		        // A fresh roll happens every frame, but a branch only acts once IsAnimDone is
		        // true, so the roll that lands on a finished clip picks the next action.
		        switch (UnityEngine.Random.Range(0,choiceCount))
		        {
		            case 0:
		            {
		                if (Animal.IsAnimDone())
		                {
                            PlayAnim(AnimationType.Idle2);
		                    mIdleTime = true;
		                }
		            }
		                break;
                    case 1:
                        {
                            if (Animal.IsAnimDone())
                            {
                                PlayAnim(AnimationType.Idle3);
                                mIdleTime = true;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (Animal.IsAnimDone())
                            {
                                PlayAnim(AnimationType.Idle4);
                                mIdleTime = true;
                            }
                        }
                        break;
		            case 3:
		            {
		                if (Animal.IsAnimDone())
		                {
                            object[] objectData = new object[1] { new WalkNavigation(Animal) };
                            SetState((int)Animal.AnimalState.Walk, objectData);
		                }
		            }
		                break;
		        }
		    }
		}
	}
}
