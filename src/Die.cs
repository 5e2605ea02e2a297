/*
 * Animal state for dying. On entry it locks movement and picks a death animation from the state
 * the animal came from, the body part of the last shot and where the player camera sits relative
 * to the animal. Animations missing from the model fall back to DeathFront or RunDeath. Update
 * waits for the animation to finish, then removes the death shadow and, after a death from the
 * Attack state, recycles the animal once.
 */
using System;
using UnityEngine;

public class Die : FSMState<Animal>
{
    public Die(Animal animal)
    {
        Owner = animal;
    }

    /// <summary>
    /// previousState is cast to Animal.AnimalState; states not listed in the switch play no death
    /// animation. drop is cleared on every entry and set only in the Attack case.
    /// </summary>
    public override void Enter(Int32 previousState)
    {
        drop = false;
        Owner.IsMoveLocked = true;
        Animal.AnimalState state = (Animal.AnimalState)previousState;
        switch (state)
        {
            case Animal.AnimalState.Idle:
            case Animal.AnimalState.Walk:
            case Animal.AnimalState.Hit:
            case Animal.AnimalState.Stun:
                {
                    // A nonzero hit type means the last shot hit a part other than head or neck.
                    // Then a camera in front plays DeathFront, a camera on the right plays
                    // DeathLeft and one on the left DeathRight.
                    Int32 hitType = GetHitType();
                    if (hitType != 0)
                    {
                        //抓捕
                        if (IsCameraInFront())
                        {
                            Owner.PlayAnim(AnimationType.DeathFront, 0.2f);
                        }
                        else if (IsCameraOnRight())
                        {
                            if (Owner.HasAnim(AnimationType.DeathLeft))
                            {
                                Owner.PlayAnim(AnimationType.DeathLeft, 0.2f);
                            }
                            else
                            {
                                Owner.PlayAnim(AnimationType.DeathFront, 0.2f);
                            }
                        }
                        else
                        {
                            if (Owner.HasAnim(AnimationType.DeathRight))
                            {
                                Owner.PlayAnim(AnimationType.DeathRight, 0.2f);
                            }
                            else
                            {
                                Owner.PlayAnim(AnimationType.DeathFront, 0.2f);
                            }
                        }
                    }
                    else
                    {
                        //射杀
                        if (!IsCameraOnRight())
                        {
                            // Head and neck hits get no front check: a camera on the left gives
                            // DeathRight, one on the right DeathLeft.
                            if (Owner.HasAnim(AnimationType.DeathRight))
                            {
                                Owner.PlayAnim(AnimationType.DeathRight, 0.2f);
                            }
                            else
                            {
                                Owner.PlayAnim(AnimationType.DeathFront, 0.2f);
                            }
                        }
                        else
                        {
                            if (Owner.HasAnim(AnimationType.DeathLeft))
                            {
                                Owner.PlayAnim(AnimationType.DeathLeft, 0.2f);
                            }
                            else
                            {
                                Owner.PlayAnim(AnimationType.DeathFront, 0.2f);
                            }
                        }
                    }
                    
                }
                break;
            case Animal.AnimalState.Alert:
                if (Owner.HasAnim(AnimationType.VigilanceToDeath))
                {
                    Owner.PlayAnim(AnimationType.VigilanceToDeath, 0.2f);
                }
                else
                {
                    Owner.PlayAnim(AnimationType.RunDeath, 0.2f);
                }
                break;
            case Animal.AnimalState.Flee:
            case Animal.AnimalState.AttackRun:
                {
                    // While running, a hit elsewhere than head or neck always plays RunDeath; a
                    // head or neck hit picks the head-left or head-right variant by camera side.
                    int hitType = GetHitType();
                    if (hitType!=0)//抓捕
                    {
                        Owner.PlayAnim(AnimationType.RunDeath, 0.2f);
                    }
                    else//射击
                    {
                        if (!IsCameraOnRight())
                        {
                            if (Owner.HasAnim(AnimationType.RunDeathHeadRight))
                            {
                                Owner.PlayAnim(AnimationType.RunDeathHeadRight, 0.2f);
                            }
                            else
                            {
                                Owner.PlayAnim(AnimationType.RunDeath, 0.2f);
                            }
                        }
                        else
                        {
                            if (Owner.HasAnim(AnimationType.RunDeathHeadLeft))
                            {
                                Owner.PlayAnim(AnimationType.RunDeathHeadLeft, 0.2f);
                            }
                            else
                            {
                                Owner.PlayAnim(AnimationType.RunDeath, 0.2f);
                            }
                        }

                    }
   
                }
                break;
            case Animal.AnimalState.Attack:
                // Only deaths from Attack set drop, which makes Update recycle the animal once the
                // animation is done.
                drop = true;
                Owner.PlayAnim(AnimationType.AttackDie, 0.2f);
                break;
        }
    }

    /// <summary>
    /// Returns 1 unless the last shot's body part is named "Head" or "Neck", which return 0.
    /// </summary>
    private int GetHitType() { 
        //1.分抓和射杀
        Animal.ShotInfo shotInfo = Owner.GetLastShotInfo(false);
        if (shotInfo.bodyData.BodyName.CompareTo("Head") != 0 && shotInfo.bodyData.BodyName.CompareTo("Neck") != 0)
        {
            return 1;//抓捕死
        }
       return  0;//射击死
    }

    /// <summary>
    /// 判断相机在动物的正面还是侧面（左或右）
    /// </summary>
    /// <returns></returns>
    private bool IsCameraOnRight()
    {
        Vector3 cameraPos = SingletonUnity<PlayerCamera>.Instance.transform.position;
        // A negative dot means the camera lies on the animal's right side.
        Vector3 toAnimal = Owner.Position - cameraPos;
        Vector3 animalRight = Owner.transform.right;
        // Only the sign of the dot product matters, so the vector is left unnormalised.
        return Vector3.Dot(toAnimal, animalRight)<0;
    }

    /// <summary>
    /// 屏幕中间
    /// </summary>
    /// <returns></returns>
    private bool IsCameraInFront()
    {
        Vector3 cameraPos = SingletonUnity<PlayerCamera>.Instance.transform.position;
        Vector3 toCamera = cameraPos - Owner.Position;
        toCamera.Normalize();
        Vector3 animalForward = Owner.transform.forward;
        // Both vectors are unit length, so the dot is the cosine of the angle between them: above
        // 0.7 means the camera is within about 45.6 degrees of the animal's forward direction.
        return  Vector3.Dot(toCamera, animalForward) >0.7f;
    }

    /// <summary>
    /// Set in Enter for Attack deaths and cleared as soon as the recycle call is made, so the
    /// recycle happens a single time.
    /// </summary>
    bool drop;
    public override void Update()
    {
        // Once the animation is done this branch runs on every later Update, so RemoveDieShadow is
        // called each frame, while drop limits the recycle with its 1.5 argument to one call.
        if (Owner.IsAnimDone())
        {
            //关闭动物下的影子
            SingletonUnity<ViewManager>.Instance.RemoveDieShadow(Owner);
            if (drop)
            {
                drop = false;
                Owner.RecyleNearKillAnimal(1.5f);
            }
        }
    }
}
