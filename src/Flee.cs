/*
 * Animal state for running away. On entry it sends the Owner toward a random level-0 node of its
 * region, installs a collision adjustor against every listed animal, and loops a run animation, or
 * a wounded walk after a leg shot. Notify answers a hit (event 1) with a hit-reaction clip and
 * event 2 by switching to Stun, and Update blends back to the loop once that clip is 80% through.
 * Update also returns to Idle when braking has stopped the animal or movement is locked, and it
 * removes the animal once it is inside its NavigationNode.
 */
using System.Collections;
using UnityEngine;

public class Flee : FSMState<Animal>
{
    /// <summary>
    /// Set while a hit-reaction clip plays, so that Update knows to blend back to the movement
    /// loop.
    /// </summary>
    private bool isHitReacting;

    /// <summary>
    /// Guards the removal in Update so that it happens at most once per entry into this state.
    /// </summary>
    private bool hasExited;

    public Flee(Animal animal)
    {
        Owner = animal;
    }

    private void CollisionEvent(Animal self, Animal other, VectorXZ direction)
    {
    }

    public override void Enter(int previousState)
    {
        isHitReacting = false;
        // Random.Range with int bounds excludes the upper bound, so any index of levelNodes can be
        // picked; an empty array throws on indexing.
        Node[] levelNodes = Singleton<NodeManager>.Instance.GetLevelNodes(Owner.RegionIndex, 0);
        Node node = levelNodes[Random.Range(0, levelNodes.Length)];
        // A leg-shot animal moves with move mode 2 instead of 0. When AnimGo cannot head for the
        // chosen node, it is called again with 0 in place of the node.
        if (Owner.HasLegShot)
        {
            if (!Owner.AnimGo(Owner.RegionIndex, 2, node))
            {
                Owner.AnimGo(Owner.RegionIndex, 2, 0);
            }
        }
        else if (!Owner.AnimGo(Owner.RegionIndex, 0, node))
        {
            Owner.AnimGo(Owner.RegionIndex, 0, 0);
        }

        // Slot 1 holds the collision adjustor, while slots 0 and 2 stay empty.
        Adjustor[] adjustors = new Adjustor[3];
        adjustors[0] = null;
        // The collision radius is twice Radius, checked against every listed animal.
        ObjectAdjustor objectAdjustor = new ObjectAdjustor(Owner.Radius * 2f, ListedUnity<Animal>.List);
        objectAdjustor.SetOnCollision(CollisionEvent);
        adjustors[1] = objectAdjustor;
        adjustors[2] = null;
        Owner.SetAdjustor(adjustors);
        Owner.IsAnimSpeedSynced = true;
        // Coming from state 5, the blend is shorter at 0.2 and Speed is taken from MaxSpeed.
        if (previousState == (int)Animal.AnimalState.Die)
        {
            Owner.PlayAnim(!Owner.HasLegShot ? AnimationType.Run : AnimationType.WoundWalk, WrapMode.Loop, 0.2f);
            Owner.Speed = Owner.MaxSpeed;
        }
        else
        {
            Owner.PlayAnim(!Owner.HasLegShot ? AnimationType.Run : AnimationType.WoundWalk, WrapMode.Loop, 0.3f);
        }

        hasExited = false;
    }

    public override void Enter(int previousState, object[] args)
    {
        // args[0] is the mode. A value of 1 only refreshes the move parameters and animation,
        // keeping the current route and adjustors. Any other value needs args[1] to be a VectorXZ
        // direction for a fresh route.
        int mode = (int) args[0];
        if (mode == 1)
        {
            if (Owner.HasLegShot)
            {
                Owner.SettingMovePar(2);
            }
            else
            {
                Owner.SettingMovePar(0);
            }

            Owner.PlayAnim(!Owner.HasLegShot ? AnimationType.Run : AnimationType.WoundWalk, WrapMode.Loop, 0.3f);
            return;
        }

        isHitReacting = false;
        VectorXZ direction = (VectorXZ) args[1];
        Node[] levelNodes = Singleton<NodeManager>.Instance.GetLevelNodes(Owner.RegionIndex, 0);
        Node node = levelNodes[Random.Range(0, levelNodes.Length)];
        // This route always uses move mode 0 and has no fallback, even after a leg shot.
        Owner.AnimGo(Owner.RegionIndex, 0, node, direction);
        Adjustor[] adjustors = new Adjustor[3];
        adjustors[0] = null;
        ObjectAdjustor objectAdjustor = new ObjectAdjustor(Owner.Radius * 2f, ListedUnity<Animal>.List);
        objectAdjustor.SetOnCollision(CollisionEvent);
        adjustors[1] = objectAdjustor;
        adjustors[2] = null;
        Owner.SetAdjustor(adjustors);
        Owner.IsAnimSpeedSynced = true;
        Owner.PlayAnim(!Owner.HasLegShot ? AnimationType.Run : AnimationType.WoundWalk, WrapMode.Loop, 0.3f);
        hasExited = false;
    }

    public override void Exit(int nextState)
    {
        // Exit leaves the animal's movement locked for whichever state comes next.
        Owner.IsMoveLocked = true;
    }

    /// <summary>
    /// True when the vector from the camera to the animal points along the animal's forward,
    /// meaning the animal faces away from the camera.
    /// </summary>
    private bool IsCameraBehind()
    {
        Vector3 cameraPosition = SingletonUnity<PlayerCamera>.Instance.transform.position;
        Vector3 toAnimal = Owner.Position - cameraPosition;
        Vector3 forward = Owner.transform.forward;
        return Vector3.Dot(toAnimal, forward) > 0f;
    }

    public override void Notify(int eventId, object[] args)
    {
        if (eventId == 1)
        {
            isHitReacting = true;
            // An animal that is not running plays the wounded hit reaction. A running leg-shot
            // animal switches to the wounded move mode, and any other running animal plays the run
            // hit reaction.
            if (Owner.CurrentAnimType != AnimationType.Run)
            {
                Owner.PlayAnim(AnimationType.WoundedWalkHitReact);
            }
            else if (Owner.HasLegShot)
            {
                Owner.PlayAnim(AnimationType.RunHitToWounded);
                Owner.SettingMovePar(2);
            }
            else
            {
                Owner.PlayAnim(AnimationType.RunToHitReactToRun);
            }
        }
        else if (eventId == 2)
        {
            SetState((int)Animal.AnimalState.Stun);
        }
    }

    /// <summary>
    /// Waits 3.5 seconds, then makes the Owner flee with mode 0 and a zero direction unless it has
    /// died or is already fleeing.
    /// </summary>
    private IEnumerator NotifyOtherIdleFlee()
    {
        yield return new WaitForSeconds(3.5f);
        if (Owner.IsAlive && !Owner.IsFleeing)
        {
            Owner.Flee(0, VectorXZ.zero);
        }
    }

    public override void Update()
    {
        // Because && binds tighter than ||, IsMoveLocked alone is enough to return to state 0.
        if (Owner.IsBraking && Owner.Speed == 0f || Owner.IsMoveLocked)
        {
            SetState((int)Animal.AnimalState.Idle);
        }

        // Once the hit-reaction clip passes 80% of its length, the loop that matches the current
        // wound state is blended back in over 0.2 seconds.
        if (isHitReacting && Owner.CurrentAnimState.normalizedTime > 0.8f)
        {
            if (Owner.HasLegShot)
            {
                Owner.PlayAnim(AnimationType.WoundWalk, WrapMode.Loop, 0.2f);
            }
            else
            {
                Owner.PlayAnim(AnimationType.Run, WrapMode.Loop, 0.2f);
            }

            isHitReacting = false;
        }

        // Goes on only when a NavigationNode is set, the position lies inside it with the 0.6
        // argument, and removal has not happened yet.
        if (!(Owner.NavigationNode !=
              null) || !Owner.NavigationNode.ContainInside((VectorXZ) Owner.Position, 0.6f) ||
            hasExited)
        {
            return;
        }

        // The flag is set before the exit message and the destruction, so a later Update cannot
        // repeat them.
        hasExited = true;
        Owner.SetNode(null);
        Messager.onAnimalExited(Owner);
        Singleton<AnimalFactroy>.Instance.DestroyAnimal(Owner);
    }
}
