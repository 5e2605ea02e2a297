/*
 * Flies a bird each frame. Its vertical speed eases from a start value to an end value while its
 * forward speed ramps up. It turns smoothly toward a heading recomputed every two to four seconds
 * from pulls toward the camera, toward a point orbiting it and toward a random far point.
 * Animation alternates between flapping and gliding, with an occasional call sound. Notify event 1
 * hands the current velocity to the die state, and the bird is removed after its leave time once
 * it is far from where it entered.
 */
using System;
using UnityEngine;


public class BirdFly : FSMState<Animal>
{
    private float targetDistance = 30f;

    private float orbitRadius = 20f;

    private float orbitSpeed = 0.1f;

    private float climbDuration;

    private float accelerateDuration;

    private float startClimbSpeed;

    private float startForwardSpeed;

    private float endClimbSpeed;

    private float endForwardSpeed;

    private float flyTime;

    private float idleTime;

    private float nextDirectionTime;

    private float headingVelocity;

    private float soundTimer;

    private float minFlapTime = 2f;

    private float maxFlapTime = 8f;

    private float animTimer;

    private float minGlideTime = 2f;

    private float maxGlideTime = 4f;

    private float leaveTime;

    public float float_20 = 5f;

    public float float_21 = 2f;

    private Vector3 flyDirection = Vector3.one;

    private Vector3 velocity;

    private Vector3 startPosition = Vector3.zero;

    private bool isGliding;

    public BirdFly(Animal animal)
    {
        this.Owner = animal;
    }

    /// <summary>
    /// Each entry rerolls speeds and durations around fixed bases, turns the bird to a random yaw
    /// and sets leaveTime 12 to 18 s ahead. Example: climbDuration is 3 times 0.5 to 1.5, so
    /// between 1.5 and 4.5 s.
    /// </summary>
    public override void Enter(int previousState)
    {
        this.flyTime = 0f;
        this.startPosition = this.Owner.Position;
        this.Owner.transform.Rotate(Vector3.up * UnityEngine.Random.Range(-180, 180), Space.World);
        this.climbDuration = 3f * UnityEngine.Random.Range(0.5f, 1.5f);
        this.accelerateDuration = 8f * UnityEngine.Random.Range(0.75f, 1.25f);
        this.startClimbSpeed = 3f * UnityEngine.Random.Range(0.85f, 1.25f);
        this.startForwardSpeed = 0.35f * UnityEngine.Random.Range(0.8f, 1.2f);
        this.endClimbSpeed = 0.35f * UnityEngine.Random.Range(0.5f, 1.5f);
        this.endForwardSpeed = 4.5f * UnityEngine.Random.Range(0.5f, 1.5f);
        this.animTimer = UnityEngine.Random.Range(this.minFlapTime, this.maxFlapTime);
        this.PlayFlyAnim();
        this.leaveTime = Time.time + UnityEngine.Random.Range(12f, 18f);
        this.nextDirectionTime = 0f;
        this.headingVelocity = 0f;
    }

    /// <summary>
    /// The velocity passed on is the last one computed in UpdateBird. BirdDie reads it as args[0],
    /// so the fall continues in the same direction.
    /// </summary>
    public override void Notify(int eventId, params object[] args)
    {
        if (eventId == 1)
        {
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(this.Owner.AnimalAudio.animalDieAudio);
            object[] dieArgs = new object[]
            {
                this.velocity
            };
            this.Owner.AnimalStateMachine.SetState((int)Animal.AnimalState.Bird_Die, dieArgs);
        }
    }

    /// <summary>
    /// Every 5 to 9 s a call has a 20 in 100 chance: the integer draw covers 0 to 99, and only 0 to
    /// 19 play the sound.
    /// </summary>
    public void PlayBirdSound()
    {
        this.soundTimer -= Time.deltaTime;
        if (this.soundTimer <= 0f)
        {
            this.soundTimer = UnityEngine.Random.Range(5f, 9f);
            if (UnityEngine.Random.Range(0, 100) < 20)
            {
                SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(this.Owner.AnimalAudio.animalRunAudio);
            }
        }
    }

    private void PlayFlyAnim()
    {
        this.Owner.PlayAnim(AnimationType.fly, WrapMode.Loop, 0.33f);
        float minForwardSpeed = 3.25f;
        float maxForwardSpeed = 11.25f;
        // Animation speed follows the rolled cruise speed. endForwardSpeed lies between 2.25 and
        // 6.75 and is given to ClampScale with bounds 3.25 and 11.25 and output range 0.65 to 1.4.
        this.Owner.SetPlayAnimSpeed(MathUtil.ClampScale(this.endForwardSpeed, minForwardSpeed, maxForwardSpeed, 0.65f, 1.4f));
    }

    private void StartGliding()
    {
        if (!this.isGliding)
        {
            this.isGliding = true;
            this.Owner.PlayAnim(AnimationType.Glide, WrapMode.Loop, 0.33f);
        }
    }

    private void StopGliding()
    {
        if (this.isGliding)
        {
            this.isGliding = false;
            this.PlayFlyAnim();
            this.animTimer = UnityEngine.Random.Range(this.minFlapTime, this.maxFlapTime);
        }
    }

    public override void Update()
    {
        // Enter resets nextDirectionTime to 0, so the first frame after it always recomputes the
        // direction.
        if (this.flyTime >= this.nextDirectionTime)
        {
            UpdateDirection(this.leaveTime, this.leaveTime + 30f);
            this.nextDirectionTime = this.flyTime + UnityEngine.Random.Range(2f, 4f);
        }
        this.UpdateBird();
    }

    private void UpdateBird()
    {
        this.flyTime += Time.deltaTime;
        this.velocity = Vector3.zero;
        // Example: with climbDuration 3, at flyTime 1.5 the vertical speed is midway between
        // startClimbSpeed and endClimbSpeed. Forward speed eases the same way over
        // accelerateDuration, along the forward direction flattened to the horizontal plane.
        this.velocity.y = Mathf.Lerp(this.startClimbSpeed, this.endClimbSpeed, Mathf.Clamp01(this.flyTime / this.climbDuration));
        Vector3 forwardVelocity = this.Owner.transform.forward;
        forwardVelocity.y = 0f;
        forwardVelocity *= Mathf.Lerp(this.startForwardSpeed, this.endForwardSpeed, Mathf.Clamp01(this.flyTime / this.accelerateDuration));
        this.velocity += forwardVelocity;
        this.Owner.transform.position += this.velocity * Time.deltaTime;
        float heading = MathUtil.Heading(this.flyDirection);
        float currentHeading = this.Owner.transform.rotation.eulerAngles.y;
        // The heading is smoothed with a 2 s smooth time, and the result is compared with the
        // current heading to get turn.
        heading = Mathf.SmoothDampAngle(currentHeading, heading, ref this.headingVelocity, 2f);
        float turn = MathUtil.RotationDir(currentHeading, heading);
        // The bank angle about the forward axis is ten times the magnitude of turn.
        float bankAngle = (turn <= 0f) ? (-turn * 10f) : (turn * 10f);
        Quaternion rotation = Quaternion.AngleAxis(heading, Vector3.up) * Quaternion.AngleAxis(bankAngle, Vector3.forward);
        if (rotation != this.Owner.transform.rotation)
        {
            this.Owner.transform.rotation = rotation;
        }
        this.UpdateBirdAnim();
        this.PlayBirdSound();
        // 25600 is 160 squared, so the bird is destroyed only after leaveTime and once it is more
        // than 160 units from where it entered this state.
        if (Time.time > this.leaveTime && Vector3.SqrMagnitude(this.startPosition - this.Owner.Position) > 25600f)
        {
            AnimalFactroy.Instance.DestroyAnimal(this.Owner);
        }
    }

    /// <summary>
    /// There is no gliding until climbDuration has passed. After that, the flap timer (2 to 8 s)
    /// runs out into a glide of 2 to 4 s, and StopGliding rerolls the flap timer, so the two
    /// alternate.
    /// </summary>
    private void UpdateBirdAnim()
    {
        if (this.isGliding)
        {
            this.animTimer -= Time.deltaTime;
            if (this.animTimer <= 0f)
            {
                this.StopGliding();
                return;
            }
        }
        else
        {
            if (this.flyTime > this.climbDuration)
            {
                this.animTimer -= Time.deltaTime;
                if (this.animTimer <= 0f)
                {
                    this.StartGliding();
                    this.animTimer = UnityEngine.Random.Range(this.minGlideTime, this.maxGlideTime);
                }
            }
        }
    }

    private void UpdateDirection(float biasEndTime, float orbitEndTime)
    {
        // Starts from zero; Heading later uses only the summed direction of the pulls below.
        this.flyDirection = Vector3.zero;
        if (biasEndTime > Time.time)
        {
            Vector3 toCamera = SingletonUnity<PlayerCamera>.Instance.transform.position - this.Owner.transform.position;
            toCamera.y = 0f;
            this.targetDistance = toCamera.magnitude;
            if (this.targetDistance > 0.5f)
            {
                this.flyDirection += toCamera.normalized;
            }
        }
        // The pull toward the camera lasts until biasEndTime, the one toward a point circling it at
        // radius 20 until orbitEndTime.
        if (orbitEndTime > Time.time)
        {
            Vector3 orbitOffset = Vector3.zero;
            Vector3 orbitPoint = SingletonUnity<PlayerCamera>.Instance.transform.position;
            // An orbitSpeed of 0.1 radians per second makes the orbit point circle the camera
            // about once every 63 s.
            orbitOffset.x = Mathf.Cos(Time.time * this.orbitSpeed);
            orbitOffset.z = Mathf.Sin(Time.time * this.orbitSpeed);
            orbitPoint += orbitOffset * this.orbitRadius;
            Vector3 toOrbitPoint = orbitPoint - this.Owner.transform.position;
            toOrbitPoint.y = 0f;
            this.targetDistance = toOrbitPoint.magnitude;
            if (this.targetDistance > 0.5f)
            {
                this.flyDirection += toOrbitPoint.normalized;
            }
        }
        // A fresh random angle on each call picks a point 1000 units from the camera. This adds a
        // pull whose direction changes with every update.
        float radians = UnityEngine.Random.value * 2 * Mathf.PI;
        Vector3 outerPoint = SingletonUnity<PlayerCamera>.Instance.transform.position + new Vector3(Mathf.Cos(radians), 0f, Mathf.Sin(radians)) * 1000f;
        Vector3 toOuterPoint = outerPoint - this.Owner.transform.position;
        toOuterPoint.y = 0f;
        this.targetDistance = toOuterPoint.magnitude;
        if (this.targetDistance > 0.5f)
        {
            this.flyDirection += toOuterPoint.normalized;
        }
    }
}
