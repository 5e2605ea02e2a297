/*
 * Runs one hunted animal in a Unity scene. It joins the shared animal list through its ListedUnity
 * base, and each frame Update refreshes the health and part overlay, ticks a state machine whose
 * eleven states are registered in Awake, then steers and moves along the current navigation. Shots
 * arrive through NotifyHit, which turns weapon hit results into ShotInfo records, subtracts damage
 * from killValue and may start the kill camera. ProcessingHit then reacts to the newest record by
 * notifying the state or switching to Die, and raises hit and kill messages. Animals are pooled:
 * Recycle resets per-life state, SetAnimalData loads stats and health, and SetPlace and AnimGo
 * place the animal on the node graph.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*===============================动物 start===========================*/
public class Animal : ListedUnity<Animal>
{
    /// <summary>
    /// DoMoreDetect tests these colliders only when no skinned helper reported a hit, and only the
    /// first collider struck adds a single "Antler" result.
    /// </summary>
    public Collider[] antlerColliderArray;
    public Renderer BodyRender;
    public Transform HeadTransform;
    /// <summary>
    /// Steering contributors added to the navigation direction in CalcuDirection. Awake allocates
    /// three slots and null slots are skipped. SetAdjustor copies by index, so its array must not
    /// be longer than three.
    /// </summary>
    [NonSerialized]
    public Adjustor[] adjustors;
    /// <summary>
    /// Set while the kill camera plays. UpdateAnimPositon returns early so the body stays put, and
    /// the clip stays nearly frozen until EndLastShow.
    /// </summary>
    public bool isStartLastShow;
    [SerializeField]
    private bool isStay;
    /// <summary>
    /// Node the animal occupies on the navigation graph. Every AnimGo path starts here, and SetNode
    /// keeps the node's AnimalList in step with this field.
    /// </summary>
    [SerializeField]
    private Node lastNode;
    public bool isShowCaseAnimal;
    /// <summary>
    /// Chosen by InitAttackPlayer. isCanStartAttack treats live animals with this flag that are
    /// nearer the camera as blockers.
    /// </summary>
    public bool AttackPlayer;
    /// <summary>
    /// Overlay created by InitDisplay under the first UIRoot, not under this object. OnDisable
    /// hides it, Recycle shows it again, and OnDestroy destroys it.
    /// </summary>
    public GameObject DisplayGameObject;

    private AnimationType currentAnimType;
    private bool isStarted;
    private bool isPlayDisplay;
    private bool isGameEnd;
    /// <summary>
    /// Deceleration UpdateSpeed uses whenever speed is at or above its target; SettingMovePar sets
    /// it per move type.
    /// </summary>
    private float deccSpeed;
    private bool isAnimSpeedSynced;
    /// <summary>
    /// When true, movement targets speed 0 and the turn is passed isCrossZero, so a turn already
    /// heading toward the target is slowed rather than built up.
    /// </summary>
    private bool isBraking;
    /// <summary>
    /// Running rate kept by Mathf.SmoothDamp between calls of UpdateGround.
    /// </summary>
    private float pitchVelocity;
    private Collider boundCollider;
    private float stopDuration;
    private AnimationState currentAnimState;
    /// <summary>
    /// Current forward speed in units per second. SettingMovePar resets it to a start value, and
    /// UpdateSpeed moves it toward the target each frame.
    /// </summary>
    private float speed;
    private SkinnedCollisionHelper[] skinnedCollisionHelpers;
    private Animation animationComponent;
    private LevelManager levelManager;
    private AnimalAudioData animalAudioData;
    private float turnSpeed;
    private float turnAcc;
    private GameObject healthObject;
    /// <summary>
    /// Time.time at death, and 0 after Recycle.
    /// </summary>
    private float killTime;
    private AnimalData animalData;
    private Navigation navigation;
    private float minSpeed;
    private InfraredManager infraredManager;
    private int regionIndex;
    private bool isMarked;
    private float spawnTime;
    private float maxSpeed;
    /// <summary>
    /// Speed at which the current clip plays at rate 1. UpdateAnimSpeed divides speed by it, and
    /// SettingMovePar sets it to the new maximum.
    /// </summary>
    private float referenceSpeed;
    /// <summary>
    /// Acceleration UpdateSpeed uses while speed is below its target.
    /// </summary>
    private float speedAccel;
    private GameObject textObject;
    private StateMachine<Animal> stateMachine;
    private string currentAnimName;
    private Transform displayTransform;
    private Transform healthTransform;
    private Transform textTransform;
    private UILabel bodyLabel;
    private UILabel valueLabel;
    private UISprite hpFillSprite;
    private UISprite hpTrailSprite;

    [SerializeField]
    private float emptyRadius = 0.8f;
    [SerializeField]
    private float height = 0.5f;
    [SerializeField]
    private float radius = 0.5f;
    public Vector3 prePosition = Vector3.zero;
    /// <summary>
    /// Starts true, so nothing moves until SettingMovePar unlocks it. Recycle and StopFor lock it
    /// again.
    /// </summary>
    private bool isMoveLocked = true;
    private bool isAlive = true;
    /// <summary>
    /// float.MaxValue marks that no pitch has been sampled, so the first ground hit snaps to the
    /// slope instead of smoothing from some old angle. Recycle restores the marker.
    /// </summary>
    private float currentPitch = float.MaxValue;
    /// <summary>
    /// A value of -1 means no speed was saved, and EndLastShow restores only values of 0 or more.
    /// </summary>
    private float lastAnimSpeed = -1f;
    /// <summary>
    /// Every shot record for the current life in arrival order, newest last. Recycle clears it, and
    /// GetLastShotInfo and HasLegShot scan it.
    /// </summary>
    private readonly List<ShotInfo> lst_shotinfo = new List<ShotInfo>();
    private float ShotInterval = 5f;
    /// <summary>
    /// Fill of the trailing bar that lags behind the real health fill in UpdateAnimInfo. Recycle
    /// sets it to -1, and SetAnimDisplay sets it back to 1.
    /// </summary>
    private float hpTrailFill = 1f;
    /// <summary>
    /// Remaining health. Shots subtract weighted damage, and a final shot forces it to 0 so later
    /// hit calls add no records.
    /// </summary>
    private float killValue = 100f;
    /// <summary>
    /// Full health, used as the denominator of the bar fraction and of HealthRatio.
    /// </summary>
    private float originKillValue = 100f;
    /// <summary>
    /// Clip names indexed by the integer value of AnimationType, so the enum order and this array
    /// must match. PlayAnim and GetAnimLength index it without a length check; HasAnim checks the
    /// length first.
    /// </summary>
    private string[] aniStrs = new string[]
    {
        "Breathe_Heartbeat","DeathFront","DeathLeft","DeathRight","HitToRun","HitToWound","Idle1","Idle2","Idle3","Idle4","IdleToWalk",
        "Run","RunDeath","RunDeathHeadLeft","RunDeathHeadRight","RunHitToWounded","HitToRun","Vigilance","VigilanceToDeath","Walk",
        "WalkToIdle","WoundedWalkHitReact","WoundedWalk","fly","Glide","HitToDrop","Impact","Drop","Attack","AttackDeath","HitTurn",
        "TurnToIdle","TurnLeft","TurnRight","Stun"
    };
    /// <summary>
    /// Horizontal velocity measured from the last frame's position change, with y always 0.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private VectorXZ moveDirection = VectorXZ.zero;

    /*========================动物行为接口 start==========================*/
    public void Notify(int msgid, params object[] args)
    {
        // For either of the two message ids tested here in hunt mode, the chase music is switched
        // on once. ChaseMusicState == 1 marks that it has already started, so the track is not
        // restarted on every notice.
        if (msgid == NotifierEvent.DirectDetection || msgid == 2)
        {
            if (levelManager.ChaseMusicState != 1f && levelManager.CurrentLevelData.gameMode == LevelData.GameMode.Hunt_Mode)
            {
                // While the kill camera plays the music is skipped, but the state is still set
                // below, so this chase will not start it later.
                if (!SingletonUnity<PlayerCamera>.Instance.IsDoingLastShow())
                {
                    SingletonDontDestoryUnity<AudioManager>.Instance.PlayMusic(AudioManager.BGM_ANIMAL_RUN1, true, 1f, 0f, 0f);
                }
                levelManager.ChaseMusicState = 1f;
            }
        }
        // Every message, matched above or not, goes on to the current state.
        stateMachine.Notify(msgid, args);
    }
    /*========================动物行为接口  end==========================*/


    #region 射击逻辑
    public void NotifyHit()
    {
        // Forces an immediate kill with no damage and no hit results: killValue drops to 0 and a
        // final-shot record on the "Body" part is queued. Once killValue is at or below 0 nothing
        // happens, so repeated calls add no records.
        if (killValue > 0)
        {
            ShotInfo shotInfo = new ShotInfo();
            shotInfo.time = Time.time;
            shotInfo.damage = 0;
            shotInfo.isInfraredView = SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared;
            shotInfo.hitResults = null;
            shotInfo.bodyData = DataManager.GetBodyData("Body");
            killValue = 0;
            // No part multiplier applies here, so the cost is just the base kill value.
            shotInfo.needKillValue = Data.KillValue;

            shotInfo.isLastShot = true;
            lst_shotinfo.Add(shotInfo);
        }

    }
    /// <summary>
    /// Turns one weapon shot into a ShotInfo. Each hit part is resolved to body data, the largest
    /// weighted damage is kept rather than summed, the shown part is chosen, damage is subtracted,
    /// and the shot is flagged final if it kills or hits a bird. Example: weapon damage 40 on parts
    /// with multipliers 1 and 2.5 gives shot damage 100, so killValue 100 drops to 0. When
    /// killValue is already 0, no record is made and startLastCamera is left as it was.
    /// </summary>
    public void NotifyHit(Weapon.WeaponShotInfo shotInfo, List<Animal> animals, ref bool startLastCamera)
    {
        if (killValue > 0)
        {
            ShotInfo shot = new ShotInfo();
            shot.time = Time.time;
            shot.damage = 0;
            shot.isInfraredView = SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared;
            // This is the weapon's own list, and the loop renames entries in it in place, so
            // callers see the substituted names afterwards.
            List<HitResult> hitResults = shotInfo.hitResults;
            BodyData partData = null;
            BodyData hitPartBodyData = null;
            bool isGoalPart = false;
            for (int i = 0; i < hitResults.Count; i++)
            {
                // Parts with no body data are skipped and add neither damage nor a shown part.
                partData = DataManager.GetBodyData(hitResults[i].BodyName);
                if (partData != null)
                {
                    // A part flagged for infrared but hit in normal view is swapped for the part
                    // GetOrganBodyData returns, such as Head for a Brain hit.
                    if (!shot.isInfraredView && partData.isUseInfrared == 1)
                    {
                        partData = GetOrganBodyData(partData.BodyName);
                        hitResults[i].BodyName = partData.BodyName;
                    }

                    // Example: weapon damage 30 on a part with multiplier 2 gives 60, which
                    // replaces a smaller damage seen so far.
                    float damage = shotInfo.damage * partData.DamgeMultiple;
                    if (damage > shot.damage)
                    {
                        shot.damage = damage;
                    }

                    // The first hit on a goal part wins and locks in. After that, a later part
                    // replaces it only if ShouldReplaceBodyData ranks it higher. Before any goal
                    // part, the last valid part seen is kept.
                    if (levelManager.IsShotGoalPart(partData.BodyName) && !isGoalPart)
                    {
                        hitPartBodyData = partData;
                        isGoalPart = true;
                    }
                    else if (!isGoalPart)
                    {
                        hitPartBodyData = partData;
                    }
                    else if (ShouldReplaceBodyData(hitPartBodyData, partData))
                    {
                        hitPartBodyData = partData;
                    }
                }
            }
            shot.hitResults = hitResults;
            shot.bodyData = hitPartBodyData;
            killValue -= shot.damage;
            // Kill cost scaled by the shown part's multiplier. Example: base 100 on a part with
            // multiplier 2 gives 200, and a final shot then adds 100 for 300.
            shot.needKillValue = Data.KillValue * hitPartBodyData.DamgeMultiple;
            // Health left: a non-bird takes an ordinary hit, but a bird dies on any hit, so the
            // bird branch repeats the final-shot handling below.
            if (killValue > 0)
            {
                if (animalData.animalType != AnimalData.AnimalType.Bird)
                {
                    shot.isLastShot = false;
                    startLastCamera = false;
                }
                else
                {
                    shot.isLastShot = true;
                    // The kill camera starts only when none is playing and the level manager asks
                    // for it. TryStartLastCamera starts it itself.
                    startLastCamera = TryStartLastCamera(animals, shot);
                    // Forced to 0, so a bird hit by weak damage still ends up dead and later hit
                    // calls add nothing.
                    killValue = 0;
                    shot.needKillValue += Data.KillValue;
                }
            }
            else
            {
                shot.isLastShot = true;
                startLastCamera = TryStartLastCamera(animals, shot);
                killValue = 0;
                shot.needKillValue += Data.KillValue;
            }
            lst_shotinfo.Add(shot);
        }
    }
    #endregion

    #region UpdateAnimInfo
    /// <summary>
    /// Called first in Update. The overlay shows for 3 seconds after the relevant shot: while alive
    /// that is the newest non-final record, after death it is the newest record of any kind. Inside
    /// that window the health bar shows only while alive and the part label always shows; outside
    /// it both are hidden.
    /// </summary>
    public void UpdateAnimInfo()
    {
        ShotInfo lastShotInfo = GetLastShotInfo(IsAlive);
        // Example: a shot at time 10 keeps the overlay up until time 13.
        if (lastShotInfo != null && (lastShotInfo.time + 3) > Time.time)
        {
            if (IsAlive)
            {
                if (!healthObject.active)
                    healthObject.SetActive(true);
            }
            else
            {
                if (healthObject.active)
                {
                    healthObject.SetActive(false);
                }
            }
            // Bars are updated only once health differs from full, so an animal that has not been
            // hurt keeps the fills SetAnimDisplay set.
            if (killValue != originKillValue && IsAlive)
            {
                // The foreground sprite jumps straight to the real fraction.
                float hp = Mathf.Clamp01(killValue / originKillValue);
                hpFillSprite.fillAmount = hp;
                if (hp < hpTrailFill)
                {
                    // The trail falls toward hp at 0.25 fill per second and is clamped so it never
                    // passes below it. Example: falling from 1.0 to hp 0.4 takes 2.4 seconds. With
                    // the trail at -1 after Recycle, hp is never below it, so the trail is left
                    // alone.
                    hpTrailFill -= Time.deltaTime * 0.25f;
                    if (hpTrailFill < hp)
                    {
                        hpTrailFill = hp;
                    }
                    hpTrailSprite.fillAmount = hpTrailFill;
                }
            }
            if (!textObject.active)
            {
                textObject.SetActive(true);
            }
            // The label shows the part stored in the record chosen above.
            bodyLabel.text = lastShotInfo.bodyData.GetDisplayBodyName();
            UpdateDisplayPosition();
        }
        else
        {
            if (textObject.active)
            {
                textObject.SetActive(false);
            }
            if (healthObject.active)
            {
                healthObject.SetActive(false);
            }
        }

    }
    #endregion

    #region UpdateAnimPositon
    /// <summary>
    /// Moves the animal one frame along its navigation: it turns toward the blended steering
    /// direction, adjusts speed, steps forward, then keeps animation rate, ground contact and
    /// measured velocity in step. It runs after the state machine in Update, so state changes made
    /// this frame apply before the move.
    /// </summary>
    private void UpdateAnimPositon()
    {
        // A locked animal or a running kill camera stays in place, and velocity and prePosition
        // are not updated either.
        if (isMoveLocked || isStartLastShow)
        {
            return;
        }

        float targetHeading = MathUtil.Heading((Vector3)CalcuDirection());
        // Only the heading of the steering vector is used, so its length does not change turn
        // rate.
        AnimTurn(Heading, targetHeading, IsBraking);
        // Braking aims for speed 0 at the deceleration rate; otherwise speed climbs toward
        // MaxSpeed.
        UpdateSpeed((IsBraking) ? 0f : MaxSpeed, DeccSpeed);
        // The step follows the current facing, not the steering direction, so the path curves as
        // the heading turns.
        VectorXZ step = Forward * speed * Time.deltaTime;
        // The step is flat, and UpdateGround then sets the height from the terrain.
        Position += step.toVector3(0f);
        UpdateAnimSpeed();
        UpdateGround();
        UpdateVelocity();
    }
    /// <summary>
    /// Casts down with layer mask 2048 and, on a hit, snaps the position to the ground point and
    /// tilts the body to the slope under it. With no hit, position and pitch stay as they were.
    /// </summary>
    public void UpdateGround()
    {
        RaycastHit hit;
        if (GetGroundPointInfo((VectorXZ)Position, 2048, out hit))
        {
            Position = hit.point;
            Vector3 headingDir = MathUtil.HeadingToVector3(MathUtil.WrapDegrees(transform.eulerAngles.y));
            // Removes the part of the normal along the body's right axis, so only the slope along
            // the heading affects pitch and sideways tilt is ignored.
            Vector3 groundNormal = (hit.normal - Vector3.Project(hit.normal, transform.right)).normalized;
            float pitch = MathUtil.Pitch(groundNormal);
            // The dot product tells whether the flattened normal leans with or against the
            // heading, and that picks which of the two expressions turns the normal's pitch into
            // the body's x angle.
            float targetPitch = Vector3.Dot(headingDir, groundNormal) <= 0f ? pitch - 90f : 90f - pitch;
            if (currentPitch == float.MaxValue)
            {
                currentPitch = targetPitch;
            }
            else
            {
                // Smoothed over about 0.1 seconds so small bumps do not make the body jitter.
                currentPitch = Mathf.SmoothDamp(currentPitch, targetPitch, ref pitchVelocity, 0.1f);
            }
            // Only x changes; local y and z keep the heading and roll.
            Vector3 eulerAngles = transform.localEulerAngles;
            eulerAngles.x = currentPitch;
            transform.localEulerAngles = eulerAngles;
        }
    }

    /// <summary>
    /// Measures horizontal velocity from this frame's position change. A prePosition of zero means
    /// there is no earlier sample, so the first frame reports zero instead of a jump from the
    /// origin.
    /// </summary>
    private void UpdateVelocity()
    {
        Vector3 lastPosition = (!(prePosition == Vector3.zero)) ? prePosition : Position;
        Vector3 newVelocity = (Position - lastPosition) / Time.deltaTime;
        newVelocity.y = 0f;
        velocity = newVelocity;
        prePosition = Position;
    }
    /// <summary>
    /// Moves speed toward targetSpeed, at speedAccel when below it and at deccel otherwise, and
    /// clamps so it never overshoots. Example: speed 2, target 5, acceleration 3 and dt 0.5 give
    /// 3.5; speed 5, target 0, deceleration 4 and dt 0.5 give 3.
    /// </summary>
    private void UpdateSpeed(float targetSpeed, float deccel)
    {
        if (targetSpeed > speed)
        {
            speed += speedAccel * Time.deltaTime;
            if (speed > targetSpeed)
            {
                speed = targetSpeed;
            }
            return;
        }
        speed -= deccel * Time.deltaTime;
        if (speed < targetSpeed)
        {
            speed = targetSpeed;
        }
    }

    /// <summary>
    /// Puts the overlay over a point twice height above the origin. The point is projected with the
    /// player camera, turned into -1..1 around the screen centre, then scaled by the UI camera's
    /// orthographic size (and aspect for x) into UI space. Example: on a 1920x1080 screen, pixel
    /// (1440, 540) becomes (0.5, 0) before scaling.
    /// </summary>
    public void UpdateDisplayPosition()
    {
        Vector3 position = Position;
        position.y += height * 2f;
        Camera camera = SingletonUnity<PlayerCamera>.Instance.GetComponent<Camera>();
        Vector3 screen = camera.WorldToScreenPoint(position);
        // The bar is full size at depth 6 or closer and shrinks with distance, for example 0.5 at
        // depth 12. A point behind the camera has negative depth, which clamps to 0.
        float barScale = Mathf.Clamp01(6f / screen.z);
                                                    //得到的屏幕宽的一半
        float sX = camera.pixelWidth / 2f, sY = camera.pixelHeight / 2F;
        Vector2 viewportPoint = new Vector2(screen.x / sX - 1f, screen.y / sY - 1f);
        Vector2 uiPosition = new Vector2(viewportPoint.x * UICamera.mainCamera.orthographicSize * (UICamera.mainCamera.aspect), viewportPoint.y * UICamera.mainCamera.orthographicSize);
        displayTransform.position = new Vector3(uiPosition.x, uiPosition.y, -4f);
        healthTransform.localScale = Vector3.one * barScale;
    }
    #endregion
    #region AnimTurn
    /// <summary>
    /// Builds turn speed toward the target heading with turnAcc, and starts braking at 90% of
    /// turnAcc once the stopping angle v²/(2a) exceeds the angle left, or when isCrossZero is set.
    /// Example: turn speed 60°/s, turnAcc 120°/s² and 10° left give 3600 &gt; 2400, so it brakes.
    /// </summary>
    private void AnimTurn(float headingF, float destHeadingF, bool isCrossZero)//动物的转向
    {
        float deltaHeading = MathUtil.WrapDegrees(destHeadingF - headingF);
        // Already on target, so turning stops.
        if (Mathf.Abs(deltaHeading) < float.Epsilon)
        {
            this.turnSpeed = 0f;
        }
        else if (deltaHeading > 0f)
        {
            if (IsNeedChangeTurnAcc(deltaHeading, this.turnSpeed, this.turnAcc, isCrossZero))
            {
                this.turnSpeed -= this.turnAcc * Time.deltaTime * 0.9f;
            }
            else
            {
                this.turnSpeed += this.turnAcc * Time.deltaTime;
            }
        }
        else if (!IsNeedChangeTurnAcc(deltaHeading, this.turnSpeed, this.turnAcc, isCrossZero))
        {
            this.turnSpeed -= this.turnAcc * Time.deltaTime;
        }
        else
        {
            this.turnSpeed += this.turnAcc * Time.deltaTime * 0.9f;
        }

        // If the step reaches or passes the target, RotationDir's sign changes or becomes zero,
        // and the heading snaps to the target with turn speed reset so it cannot swing back and
        // forth.
        float sideBefore = MathUtil.RotationDir(headingF, destHeadingF);
        headingF += this.turnSpeed * Time.deltaTime;
        if (MathUtil.RotationDir(headingF, destHeadingF) * sideBefore <= 0f)
        {
            headingF = destHeadingF;
            this.turnSpeed = 0f;
        }
        this.Heading = headingF;
    }

    /// <summary>
    /// Returns true when the turn should brake: turn speed already points toward the target and
    /// either its stopping angle v²/(2a) is larger than the angle left or isCrossZero is set.
    /// Turning away or standing still returns false, so speed builds first. A delta of exactly zero
    /// returns true.
    /// </summary>
    private bool IsNeedChangeTurnAcc(float deltaHeading, float curTurnSpeed, float turnAccel, bool isCrossZero)
    {
        if (deltaHeading > 0f)
        {
            if (curTurnSpeed <= 0f)
            {
                return false;
            }
            return curTurnSpeed * curTurnSpeed > 2f * turnAccel * deltaHeading || isCrossZero;
        }
        if (deltaHeading < 0f)
        {
            if (curTurnSpeed >= 0f)
            {
                return false;
            }
            return curTurnSpeed * curTurnSpeed > 2f * turnAccel * -deltaHeading || isCrossZero;
        }
        return true;
    }
    #endregion

    public bool AnimGo(int moveType, Node target)
    {
        return AnimGo(moveType, target, VectorXZ.zero);
    }
    public bool AnimGo(int moveType, int targetId)
    {
        return AnimGo(moveType, targetId, VectorXZ.zero);
    }
    /// <summary>
    /// Finds a path from lastNode to target and gives it to a new NodeNavigation with the move
    /// parameters for moveType. When there is no path it returns false and leaves the old
    /// navigation and speeds in place.
    /// </summary>
    public bool AnimGo(int moveType, Node target, VectorXZ endDirection)
    {
        Node[] path = NavPath.GetPath(lastNode, target);
        if (path == null)
        {
            Debug.LogWarning(" level Node No Path!!!!!!!");
            return false;
        }
        SettingMovePar(moveType, new NodeNavigation(this, path, target, endDirection));
        return true;
    }
    public bool AnimGo(int pathType, int moveType, Node target)
    {
        return AnimGo(pathType, moveType, target, VectorXZ.zero);
    }
    public bool AnimGo(int pathType, int moveType, int targetId)
    {
        return AnimGo(pathType, moveType, targetId, VectorXZ.zero);
    }
    public bool AnimGo(int moveType, int targetId, VectorXZ endDirection)
    {
        Node[] path = NavPath.GetPath(lastNode, targetId);
        if (path == null)
        {
            Debug.LogError("No Path!!!!!!!");
            return false;
        }
        // For an id target, the goal node is the last entry of the path.
        SettingMovePar(moveType, new NodeNavigation(this, path, path[path.Length - 1], endDirection));
        return true;
    }
    public bool AnimGo(int pathType, int moveType, Node target, VectorXZ endDirection)
    {
        // Same as the node overload, except pathType goes through to NavPath.GetPath.
        Node[] path = NavPath.GetPath(pathType, lastNode, target);
        if (path == null)
        {
            Debug.LogWarning(" Set Node No Path!!!!!!!");
            return false;
        }
        SettingMovePar(moveType, new NodeNavigation(this, path, target, endDirection));
        return true;
    }
    public bool AnimGo(int pathType, int moveType, int targetId, VectorXZ endDirection)
    {
        Node[] path = NavPath.GetPath(pathType, lastNode, targetId);
        // Returns false without logging, unlike the other overloads.
        if (path == null)
        {
            return false;
        }
        SettingMovePar(moveType, new NodeNavigation(this, path, path[path.Length - 1], endDirection));
        return true;
    }

    /*========================播放动画 start==========================*/
    public AnimationState PlayAnim(AnimationType animationType)
    {
        // ClampForever holds the last frame, so normalizedTime can reach 1 and IsAnimDone can
        // report the end.
        return this.PlayAnim(animationType, WrapMode.ClampForever, -1f);
    }
    public AnimationState PlayAnim(AnimationType animationType, float fadeLength)
    {
        return this.PlayAnim(animationType, WrapMode.ClampForever, fadeLength);
    }
    public AnimationState PlayAnim(AnimationType animationType, WrapMode wrapMode)
    {
        return this.PlayAnim(animationType, wrapMode, -1f);
    }

    /// <summary>
    /// Looks up the clip through aniStrs, crossfades over fadeLength when it is positive or plays
    /// at once otherwise, and restarts it at time 0 and speed 1. The state becomes current, which
    /// IsAnimDone, GetAnimLength and the speed setters use. With no Animation component it returns
    /// null; for a missing clip it logs, returns null and leaves the previous state current.
    /// </summary>
    public AnimationState PlayAnim(AnimationType animationType, WrapMode wrapMode, float fadeLength)
    {
        int index = (int)animationType;
        string clipName = this.aniStrs[index];
        if (this.animationComponent == null)
        {
            return null;
        }
        AnimationState animState = animationComponent[clipName];
        if (animState != null)
        {
            if (fadeLength > 0f)
            {
                this.animationComponent.CrossFade(clipName, fadeLength);
            }
            else
            {
                this.animationComponent.Play(clipName);
            }
            animState.wrapMode = wrapMode;
            // Speed is reset to 1 here, so an earlier freeze or sync is dropped; UpdateAnimSpeed
            // applies the sync again on the next movement frame when it is on.
            animState.speed = 1f;
            animState.time = 0f;
            this.currentAnimState = animState;
            this.currentAnimName = clipName;
            this.currentAnimType = animationType;
            return animState;
        }
        Debug.LogError("no Animal animation " + this.aniStrs[index]);
        return animState;
    }
    /*========================播放动画  end==========================*/


    /*========================动画时长 start========================*/
    public float GetAnimLength()
    {
        // Real-time length of the current clip: its length divided by the absolute playback speed.
        // Example: a 2 s clip at speed 0.5 gives 4 s, and at the kill-camera speed of 0.0001 it
        // gives 20000 s.
        if (this.currentAnimState == null)
        {
            return 0f;
        }
        return this.currentAnimState.length / Mathf.Abs(this.currentAnimState.speed);
    }
    public float GetAnimLength(AnimationType animationType)
    {
        // Length at speed 1 of the named clip, without playing it; 0 when the component or the
        // clip is missing.
        string clipName = this.aniStrs[(int)animationType];
        if (this.animationComponent == null || string.IsNullOrEmpty(clipName))
        {
            return 0f;
        }
        AnimationState state = this.animationComponent[clipName];
        if (state == null)
        {
            return 0f;
        }
        return state.length;
    }
    /*========================动画时长 end========================*/

    public void EndLastShow()
    {
        // Puts back the speed StartLastShow saved. If none was saved (-1), the clip stays at
        // 0.0001 until the next PlayAnim or SetPlayAnimSpeed.
        this.isStartLastShow = false;
        if (this.currentAnimState != null && lastAnimSpeed >= 0f)
        {
            this.currentAnimState.speed = lastAnimSpeed;
        }
    }

    public void Flee(int fleeType, VectorXZ direction)
    {
        object[] args = new object[]
		{
			fleeType,
			direction
		};
        // Enters Flee with fleeType and direction passed as arguments in that order.
        this.stateMachine.SetState((int)AnimalState.Flee, args);
    }
    public void Fly()
    {
        this.stateMachine.SetState((int)AnimalState.Bird_Fly);
    }

    public static bool GetGroundPointInfo(VectorXZ point, int layerMask, out RaycastHit hit)
    {
        // The ray starts at the point raised by toVector3(50f) and reaches 200 units down, so it
        // only finds ground within that span.
        Ray ray = new Ray(point.toVector3(50f), Vector3.down);
        return Physics.Raycast(ray, out hit, 200f, layerMask);
    }

    public void InitGround()
    {
        UpdateGround();
    }
    public void StopAnimalDebugAuto()
    {
    }
    public void TestNotifyHit()
    {
        // Sends message 1 with argument 0 to the current state, the same message ProcessingHit
        // sends for a hit the animal survives, without adding a shot record.
        object[] args = new object[]
		{
			0
		};
        this.stateMachine.Notify(1, args);
    }
    public void TestNotifyHitWalk()
    {
        // Adds a zero-damage record on the "Leg" part, which makes HasLegShot true and so blocks
        // StartAttack, then sends the same hit message.
        ShotInfo item = new ShotInfo
        {
            time = Time.time,
            damage = 0f
        };
        BodyData bodyData = DataManager.GetBodyData("Leg");
        item.bodyData = bodyData;
        this.lst_shotinfo.Add(item);
        object[] args = new object[]
		{
			0
		};
        this.stateMachine.Notify(1, args);
    }
    public bool DoMoreDetect(Ray ray, ref List<HitResult> hitResults)//射线检测动物
    {
        // Fills hitResults with one entry per distinct part hit by the ray, mapping each skinned
        // hit's texture coordinate to a part name, and returns whether anything was hit. Birds
        // skip the test and always report "Body", added to the caller's list without clearing it.
        int helperCount = skinnedCollisionHelpers.Length;
        List<SkinnedCollisionHelper.HitInfo> hitInfos = new List<SkinnedCollisionHelper.HitInfo>();
        if (this.Data.animalType == AnimalData.AnimalType.Bird)
        {
            HitResult item = new HitResult();
            item.BodyName = "Body";
            this.AddUniqList(hitResults, item);
            return true;
        }
        // Cleared only on the non-bird path, so results from an earlier ray are dropped here.
        hitResults.Clear();
        for (int i = 0; i < helperCount; i++)
        {
            SkinnedCollisionHelper skinnedCollisionHelper = skinnedCollisionHelpers[i];
            // hitInfos is reused for each helper, so it is emptied before each RayCast.
            hitInfos.Clear();
            if (skinnedCollisionHelper.RayCast(ray, ref hitInfos))
            {
                int j = 0;
                for (int count = hitInfos.Count; j < count; j++)
                {
                    HitResult item = new HitResult();
                    string name = skinnedCollisionHelper.FindRegionByTextureCoordinate(hitInfos[j].vector2_0);
                    item.hitInfo = hitInfos[j];
                    item.BodyName = name;
                    // A repeated part name is dropped and the first hit found is kept, which
                    // follows helper order rather than distance.
                    this.AddUniqList(hitResults, item);
                }
            }
        }
        // Antlers are a fallback: they are tested only when no skinned part was hit.
        if (hitResults.Count == 0 && this.antlerColliderArray != null)
        {
            RaycastHit raycastHit = default(RaycastHit);
            for (int j = 0; j < this.antlerColliderArray.Length; j++)
            {
                Collider antlerCollider = this.antlerColliderArray[j];
                if (antlerCollider.Raycast(ray, out raycastHit, float.MaxValue))
                {
                    HitResult item2 = new HitResult();
                    item2.BodyName = "Antler";
                    SkinnedCollisionHelper.HitInfo antlerHitInfo;
                    antlerHitInfo = new SkinnedCollisionHelper.HitInfo();
                    // Only distance and point are filled; the other HitInfo fields keep their
                    // defaults.
                    antlerHitInfo.float_0 = raycastHit.distance;
                    antlerHitInfo.vector3_0 = raycastHit.point;
                    item2.hitInfo = antlerHitInfo;
                    this.AddUniqList(hitResults, item2);
                    break;
                }
            }
        }
        return hitResults.Count != 0;
    }
    private void AddUniqList(List<HitResult> hitResults, HitResult hitResult)//hitResults添加不重复的
    {
        // Linear scan by BodyName. The entry is appended only when no entry has the same name, so
        // the list stays unique by name and keeps insertion order.
        int i = 0;
        int count = hitResults.Count;
        i = 0;
        while (i < count)
        {
            if (hitResults[i].BodyName.Equals(hitResult.BodyName))
            {
                break;
            }
            i++;
        }
        if (i == count)
        {
            hitResults.Add(hitResult);
        }
    }


    /// <summary>
    /// One hit part: its name, which NotifyHit may rename, and the raw hit data whose point
    /// GetShowBloodHitPoint reads.
    /// </summary>
    public class HitResult
    {
        public string BodyName;
        public SkinnedCollisionHelper.HitInfo hitInfo;
    }
    /// <summary>
    /// One shot in lst_shotinfo. damage is the highest weighted part damage, bodyData the shown
    /// part, needKillValue the kill value scaled by that part plus the base value on a final shot,
    /// and isLastShot marks the shot that ended the animal's health.
    /// </summary>
    public class ShotInfo
    {
        public float damage;
        public BodyData bodyData;
        public float time;
        public bool isInfraredView;
        public float needKillValue;
        public bool isLastShot;
        public List<HitResult> hitResults;//部位信息
    }

    /// <summary>
    /// Ids for stateMachine. Awake registers a state for each value from Idle through Stun;
    /// Fish_Swim and Count get none here.
    /// </summary>
    public enum AnimalState
    {
        Idle = 0,
        Walk = 1,
        Alert = 2,
        Flee = 3,
        Hit = 4,
        Die = 5,
        AttackRun = 6,
        Attack = 7,
        Bird_Fly = 8,
        Bird_Die = 9,
        Stun = 10,
        Fish_Swim = 11,
        Count = 12,
    }

    public int GetHitInfo()
    {
        return 0;
    }
    public ShotInfo GetLastShotInfo(bool isNoLastKillShot)
    {
        // Walks lst_shotinfo from newest to oldest. When isNoLastKillShot is true, records marked
        // isLastShot are skipped and the newest other record is returned; when false, the newest
        // record is returned. Returns null on an empty list or when every record is skipped.
        int count = lst_shotinfo.Count - 1;
        for (int i = count; i > -1; i--)
        {
            if (!isNoLastKillShot || !lst_shotinfo[i].isLastShot)
            {
                return lst_shotinfo[i];
            }
        }
        return null;
    }

    public BodyData GetOrganBodyData(string bodyName)
    {
        // Maps a part name to the part shown when organs cannot be seen: null or empty gives
        // "Body", any name containing "Brain" gives "Head", "Heart" gives "Body", and any other
        // name is looked up unchanged.
        string realName;
        if (string.IsNullOrEmpty(bodyName))
        {
            realName = "Body";
        }
        else if (bodyName.Contains("Brain"))
        {
            realName = "Head";
        }
        else if (bodyName.Contains("Heart"))
        {
            realName = "Body";
        }
        else
        {
            realName = bodyName;
        }
        return DataManager.GetBodyData(realName);
    }
    public static Vector3 GetShowBloodHitPoint(List<HitResult> hitResults)
    {
        // Returns the hit point nearest the camera. Parts named Body, Neck or Head win if any were
        // hit; otherwise the nearest hit on a part that is not an organ is used. Returns
        // Vector3.zero when nothing qualifies, for example on an empty list or only organ hits.
        Vector3 result = Vector3.zero;
        float nearestSqrDistance = float.MaxValue;
        Vector3 cameraPosition = SingletonUnity<PlayerCamera>.Instance.Position;
        int i = 0;
        List<HitResult> usedResults = new List<HitResult>();
        for (i = 0; i < hitResults.Count; i++)
        {
            if (Animal.isUseBodyPart(hitResults[i].BodyName))
            {
                usedResults.Add(hitResults[i]);
            }
        }
        if (usedResults.Count == 0)
        {
            // usedResults now refers to hitResults itself, and the loop below only reads it.
            usedResults = hitResults;
            for (i = 0; i < usedResults.Count; i++)
            {
                if (Animal.IsOuterBodyPart(usedResults[i].BodyName))
                {
                    float sqrDistance = Vector3.SqrMagnitude(cameraPosition - usedResults[i].hitInfo.vector3_0);
                    if (sqrDistance < nearestSqrDistance)
                    {
                        nearestSqrDistance = sqrDistance;
                        result = usedResults[i].hitInfo.vector3_0;
                    }
                }
            }
            return result;
        }
        for (i = 0; i < usedResults.Count; i++)
        {
            float sqrDistance = Vector3.SqrMagnitude(cameraPosition - usedResults[i].hitInfo.vector3_0);
            if (sqrDistance < nearestSqrDistance)
            {
                nearestSqrDistance = sqrDistance;
                result = usedResults[i].hitInfo.vector3_0;
            }
        }
        return result;
    }
    public BodyData GetTargetBodyData(string bodyName)
    {
        // Ignores bodyName and always returns the "Body" data.
        return DataManager.GetBodyData("Body");
    }

    /*========================播放动画相关 start========================*/
    public bool HasAnim(AnimationType animationType)
    {
        int index = (int)animationType;
        // An index past aniStrs returns false before the component is indexed.
        return index < this.aniStrs.Length && animationComponent[this.aniStrs[index]] != null;
    }
    public bool IsAnimDone()
    {
        // A missing or disabled state counts as done.
        return this.currentAnimState == null || !this.currentAnimState.enabled || this.currentAnimState.normalizedTime >= 1f;
    }
    /*========================播放动画相关 end========================*/

    public void InitAttackPlayer()
    {
        UnityEngine.Random.Range(0, 100);
        // Defaults to no attack. The roll is out of 10000 with the level's attackPlayerValue times
        // the animal's attackChance, and a level value of 100 means always; either value at -1 or
        // below turns it off. Example: 20 and 50 give 1000 in 10000, a 10% chance.
        AttackPlayer = false;
        if (levelManager.CurrentLevelData.attackPlayerValue > -1 && Data.attackChance > -1)
        {
            if (levelManager.CurrentLevelData.attackPlayerValue == 100 || UnityEngine.Random.Range(0, 10000) < levelManager.CurrentLevelData.attackPlayerValue * Data.attackChance)
            {
                AttackPlayer = true;
            }
        }
    }

    public static bool isCanStartAttack(Animal animal)
    {
        // Allows an attack only when no other animal is attacking, in its attack run or marked
        // game-ended, and no other live AttackPlayer animal is nearer the camera. Of several
        // eligible attackers only the nearest passes, and equal distances let both pass because
        // the test is strict.
        Vector3 cameraPosition = SingletonUnity<PlayerCamera>.Instance.transform.position;
        float sqrDistance = (cameraPosition - animal.Position).sqrMagnitude;
        List<Animal> animals = ListedUnity<Animal>.List;
        for (int i = 0; i < animals.Count; i++)
        {
            Animal other = animals[i];
            if (animal != other)
            {
                if (other.IsAttackEngaged)
                {
                    return false;
                }
                float otherSqrDistance = (cameraPosition - other.Position).sqrMagnitude;
                if (sqrDistance > otherSqrDistance && other.AttackPlayer && other.IsAlive)
                {
                    return false;
                }
            }
        }
        return true;
    }
    public bool ShouldReplaceBodyData(BodyData current, BodyData candidate)
    {
        // True when candidate should replace current as the shown part. Organs rank over each
        // other as Brain < Heart/Lung rules. Outer trunk parts only beat Leg, Tail or Antler.
        if (candidate.BodyName.Contains("Brain"))
        {
            return !current.BodyName.Contains("Heart") && !current.BodyName.Contains("Lung");
        }
        if (candidate.BodyName.Contains("Heart"))
        {
            return !current.BodyName.Contains("Head") && !current.BodyName.Contains("Brain") && !current.BodyName.Contains("Lung");
        }
        if (candidate.BodyName.Contains("Lung"))
        {
            return !current.BodyName.Contains("Head") && !current.BodyName.Contains("Brain") && !current.BodyName.Contains("Heart");
        }
        if (!candidate.BodyName.Contains("Body") && !candidate.BodyName.Contains("Neck") && !candidate.BodyName.Contains("Head"))
        {
            return false;
        }
        return current.BodyName.Contains("Leg") || current.BodyName.Contains("Tail") || current.BodyName.Contains("Antler");
    }

    private bool isGetGoal()
    {
        return true;
    }
    private bool TryStartLastCamera(List<Animal> animals, ShotInfo shotInfo)
    {
        // Returns true only when this call started the kill camera.
        if (!SingletonUnity<PlayerCamera>.Instance.IsDoingLastShow() && this.isNeedStartLastCamera(shotInfo))
        {
            SingletonUnity<PlayerCamera>.Instance.StartLastShow(this, animals, shotInfo);
            return true;
        }
        return false;
    }
    private bool isNeedStartLastCamera(ShotInfo shotInfo)
    {
        // Wraps the shot as a goal kill for this animal's data and leaves the decision to the
        // level manager.
        LevelManager.AllShotInfo allShotInfo = new LevelManager.AllShotInfo();
        allShotInfo.animalData = this.Data;
        allShotInfo.isGoalKill = true;
        allShotInfo.shotInfo = shotInfo;
        return this.levelManager.isNeedStartLastCamera(allShotInfo);
    }
    public static bool isUseBodyPart(string bodyname)
    {
        // Matches by substring, not by whole name.
        return bodyname.Contains("Body") || bodyname.Contains("Neck") || bodyname.Contains("Head");
    }
    public static bool IsOuterBodyPart(string bodyname)
    {
        return !bodyname.Contains("Heart") && !bodyname.Contains("Lung") && !bodyname.Contains("Brain");
    }
    public void NotifyNearKill()
    {
        // Like the parameterless NotifyHit it forces a zero-damage final shot, but the shown part
        // comes from GetTargetBodyData.
        if (killValue > 0)
        {
            ShotInfo item = new ShotInfo
            {
                time = Time.time,
                damage = 0f,
                isInfraredView = (SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared),
                hitResults = null,
                bodyData = GetTargetBodyData(levelManager.CurrentLevelData.OrgameName)
            };
            killValue = 0;
            item.needKillValue = Data.KillValue;
            item.isLastShot = true;
            lst_shotinfo.Add(item);
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        // The overlay lives under the UI root, not under this object, so it is destroyed here by
        // hand; SetNode(null) then takes the animal out of its node's list.
        if (displayTransform != null)
        {
            Destroy(displayTransform.gameObject);
            displayTransform = null;
        }
        this.levelManager = null;
        SetNode(null);

    }
    private void OnDisable()
    {
        // Hides the overlay along with the animal; Recycle shows it again.
        if (this.DisplayGameObject != null)
        {
            this.DisplayGameObject.SetActive(false);
        }
    }

    /*========================动物播放动画依次 start========================*/
    public void ProcessingHit(bool hasStartRagdoll)
    {
        // Reacts to the newest record of any kind, so NotifyHit must have queued one first. It
        // broadcasts the hit; then a bird always dies through message 1, other animals enter Die
        // once health is gone, and survivors get message 1 unless the TRUCK or SHOT helper state
        // is on. The hit sound plays in every live case.
        if (isAlive)
        {
            Messager.onAnimalHit(this, GetLastShotInfo(false).hitResults, hasStartRagdoll);
            if (animalData.animalType == AnimalData.AnimalType.Bird)
            {
                if (isAlive)
                {
                    killValue = 0f;
                    isAlive = false;
                    killTime = Time.time;
                    object[] args = new object[] { 0 };
                    stateMachine.Notify(1, args);
                    Messager.onAnimalKilled(this);
                }
            }
            else if (killValue <= 0f && isAlive)
            {
                // isAlive is cleared before the kill message, so any listener reading IsAlive sees
                // false.
                isAlive = false;
                killTime = Time.time;
                Messager.onAnimalKilled(this);
                stateMachine.SetState((int)AnimalState.Die);
                // Tells the InfraredManager, when present, that the animal died.
                SetAnimalInfraredMode();
            }
            else if (isAlive && killValue > 0f && !SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE) && !SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
            {
                object[] args = new object[] { 0 };
                stateMachine.Notify(1, args);
            }
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.BULLET_HIT);
        }
    }

    public void Recycle()                 //回收                                                             
    {
        // Must come first: a pending StopFor would later restore its saved lock and unlock
        // movement, and a pending WaitRecyleNearKillAnimal would destroy the reused animal.
        StopAllCoroutines();
        isPlayDisplay = false;
        isMoveLocked = true;
        boundCollider.isTrigger = true;
        boundCollider.enabled = false;
        moveDirection = VectorXZ.zero;
        currentPitch = float.MaxValue;
        stopDuration = 0f;
        ShotInterval = 5f;
        isStay = false;
        velocity = Vector3.zero;
        prePosition = Vector3.zero;
        isShowCaseAnimal = false;
        isAlive = true;
        // −1 sits below any fill, so the trail bar does not move until SetAnimDisplay sets it back
        // to 1.
        hpTrailFill = -1f;
        spawnTime = Time.time;
        killTime = 0f;
        AttackPlayer = false;
        IsBraking = false;
        isGameEnd = false;
        isStartLastShow = false;
        IsAnimSpeedSynced = false;
        lst_shotinfo.Clear();
        gameObject.active = true;
        InitView();

        // Only deer are grounded and set to Idle here; other types keep whatever state they had.
        if (Data.animalType == AnimalData.AnimalType.Deer)
        {
            InitGround();
            stateMachine.SetState((int)AnimalState.Idle);
        }

        if (this.DisplayGameObject != null)
        {
            this.DisplayGameObject.active = true;
        }
        prePosition = Vector3.zero;
        // An animal reused while infrared view is on gets infrared switched on at once.
        if (SingletonUnity<ViewManager>.HasInstance && SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared)
        {
            InfraredManager infrared = GetComponent<InfraredManager>();
            if (infrared != null)
            {
                infrared.SetInfrared(true);
            }
        }
    }

    public void RecyleNearKillAnimal(float recyleTime)
    {
        // Gives the animal back to AnimalFactroy after recyleTime seconds. Recycle, or
        // deactivating the object, stops the wait.
        StartCoroutine(WaitRecyleNearKillAnimal(recyleTime));
    }
    public void SetAdjustor(Adjustor[] newAdjustors)
    {
        for (int i = 0; i < newAdjustors.Length; i++)
        {
            this.adjustors[i] = newAdjustors[i];
        }
    }
    public void SetAdjustorNull()
    {
        // Clears the slots in place; the array itself stays allocated.
        for (int i = 0; i < adjustors.Length; i++)
        {
            adjustors[i] = null;
        }
    }
    public void SetAnimDisplay(GameObject displayObject)
    {
        // Caches the overlay parts by child name: AnimHealth holds the two fill sprites and
        // AnimText the part and value labels. Both groups start hidden and the trail fill is reset
        // to full. A null object leaves everything as it was.
        if (displayObject != null)
        {
            displayTransform = displayObject.transform;
            healthTransform = displayObject.transform.Find("AnimHealth");
            healthObject = healthTransform.gameObject;
            textTransform = displayObject.transform.Find("AnimText");
            textObject = textTransform.gameObject;
            hpFillSprite = healthTransform.Find("AnimHealthFgOne").GetComponent<UISprite>();
            hpTrailSprite = healthTransform.Find("AnimHealthFgTwo").GetComponent<UISprite>();
            bodyLabel = textTransform.Find("AnimBodyText").GetComponent<UILabel>();
            valueLabel = textTransform.Find("AnimValue").GetComponent<UILabel>();
            healthObject.SetActive(false);
            textObject.SetActive(false);
            hpTrailFill = 1f;
        }
    }

    public void SetAnimalData(AnimalData newAnimalData)
    {
        // Loads stats, audio data and full health for the current level, and resets the region
        // index.
        this.animalData = newAnimalData;
        AnimalAudio = DataManager.GetAnimalAudioData(newAnimalData.AnimalAudioName);
        LevelData levelData = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData;
        killValue = originKillValue = animalData.GetAnimalHealth(levelData.organName);
        RegionIndex = 0;
        // Relative to the scale already applied, so a reused animal is not scaled twice.
        float scale = animalData.scale / transform.localScale.x;
        // Example: scale 1.2 on a transform already at 0.8 gives 1.5. The transform is set to 1.2
        // and the three sizes are multiplied by 1.5, so they follow the total size.
        if (scale != 1f)
        {
            transform.localScale = Vector3.one * animalData.scale;
            emptyRadius *= scale;
            height *= scale;
            radius *= scale;
        }
    }
    public void SetAnimalInfraredMode()
    {
        if (this.infraredManager == null)
        {
            this.infraredManager = base.GetComponent<InfraredManager>();
        }

        if (this.infraredManager != null)
        {
            this.infraredManager.SetAnimalDie();
        }
    }
    public void SetGameEnd()
    {
        // Only live animals are marked; the flag blocks StartAttack and makes IsAttackEngaged
        // true.
        if (IsAlive)
        {
            isGameEnd = true;
        }
    }
    public void SetNode(Node node)
    {
        // Moves the animal between node lists. A call with the same node does nothing, so the
        // animal is never added twice; null just removes it.
        if (node != lastNode)
        {
            if (lastNode != null)
            {
                lastNode.AnimalList.Remove(this);
            }
            if (node != null)
            {
                node.AnimalList.Add(this);
            }
            lastNode = node;
        }
    }
    public void SetPlace(Node node)
    {
        // Spawns at a random free spot of node with EmptyRadius clearance and a random yaw,
        // grounds it, and on AdjustDir nodes turns it toward the cheapest neighbour.
        this.SetNode(node);
        this.Position = node.GetRandomEmptyPosition(this.EmptyRadius).toVector3(0f);
        // Reseeds Unity's global random generator from the clock, which affects every later Random
        // call.
        UnityEngine.Random.seed = (int)DateTime.UtcNow.Ticks;
        base.transform.eulerAngles = new Vector3(0f, UnityEngine.Random.Range(0f, 360f), 0f);
        InitGround();
        if (node.AdjustDir)
        {
            this.SetSpecialAnimalDir(node);
        }
    }
    private void SetSpecialAnimalDir(Node firstNode)
    {
        // Picks the neighbour with the lowest traverse cost from lastNode, which SetPlace has just
        // set to firstNode. Only the yaw is turned toward it; pitch and roll are kept. Costs of
        // 1e8 or more never qualify, and then the random yaw stays.
        Node[] neighbours = firstNode.Neighbours;
        float bestCost = 100000000f;
        Node node = null;
        for (int i = 0; i < neighbours.Length; i++)
        {
            float traverseCost = this.lastNode.GetTraverseCost(neighbours[i]);
            if (traverseCost < bestCost)
            {
                bestCost = traverseCost;
                node = neighbours[i];
            }
        }
        if (node != null)
        {
            Vector3 eulerAngles = base.transform.eulerAngles;
            base.transform.LookAt(node.transform.localPosition);
            Vector3 lookAngles = base.transform.eulerAngles;
            base.transform.eulerAngles = new Vector3(eulerAngles.x, lookAngles.y, eulerAngles.z);
        }
    }
    public void SetPlayAnimSpeed(float animSpeed)
    {
        if (this.currentAnimState != null)
        {
            this.currentAnimState.speed = animSpeed;
        }
    }

    public static void SettingBoundEnable(bool enable)
    {
        // Sets the bound collider of every listed animal; Awake and Recycle leave it disabled
        // until this is called.
        List<Animal> animals = ListedUnity<Animal>.List;
        int i = 0;
        i = 0;
        while (i < animals.Count)
        {
            if (animals[i].BoundCollider != null && animals[i].BoundCollider.enabled != enable)
            {
                animals[i].BoundCollider.enabled = enable;
            }
            i++;
        }
    }
    public void SettingMovePar(int moveType)//动物的行为逻辑
    {
        // Loads movement limits for moveType 0 (run, max speed varied by ±10%), 1 (walk) or any
        // other value (run stats times 0.6 with ±5% variation). Speed starts at the minimum,
        // referenceSpeed becomes the new maximum so clip rate is speed over max, and movement is
        // unlocked. Example: any other type with minSpeedRun 5 starts at 5 × 0.6 × 0.6 = 1.8.
        if (moveType == 0)//被射击逃跑
        {
            maxSpeed = animalData.maxSpeedRun * UnityEngine.Random.Range(0.9f, 1.1f);
            minSpeed = animalData.minSpeedRun;
            speed = minSpeed;
            speedAccel = animalData.accSpeedRun;
            deccSpeed = animalData.deccSpeedRun;
            turnAcc = animalData.turnAccRun;
            referenceSpeed = maxSpeed;
        }
        else if (moveType == 1)                    //闲逛
        {
            maxSpeed = animalData.maxSpeedWalk;
            minSpeed = animalData.minSpeedWalk;
            speed = minSpeed;
            speedAccel = animalData.accSpeedWalk;
            deccSpeed = animalData.deccSpeedWalk;
            turnAcc = animalData.turnAccWalk;
            referenceSpeed = maxSpeed;
        }
        else                                  //攻击跑
        {
            maxSpeed = animalData.maxSpeedRun * UnityEngine.Random.Range(0.95f, 1.05f) * 0.6f;
            minSpeed = animalData.minSpeedRun * 0.6f;
            speed = minSpeed * 0.6f;
            speedAccel = animalData.accSpeedRun * 0.6f;
            deccSpeed = animalData.deccSpeedRun * 0.6f;
            turnAcc = animalData.turnAccRun * 0.6f;
            referenceSpeed = maxSpeed;
        }
        isMoveLocked = false;
    }
    public void SettingMovePar(int moveType, Navigation newNavigation)//动物的行为逻辑
    {
        // The navigation is swapped before the parameters, so the next movement frame steers along
        // the new path.
        navigation = newNavigation;
        SettingMovePar(moveType);
    }
    /* 做特殊动物的处理 */
    public void SpecialProcessingHit(bool hasStartRagdoll)
    {
        // Kills on any hit whatever health is left: it broadcasts the hit with false for the
        // ragdoll flag, then a bird gets message 1 and other animals enter Die. killValue is left
        // unchanged.
        if (isAlive)
        {
            Messager.onAnimalHit(this, GetLastShotInfo(false).hitResults, false);
            if (isAlive)
            {
                isAlive = false;
                killTime = Time.time;
                if (animalData.animalType == AnimalData.AnimalType.Bird)
                {
                    object[] args = new object[] { 0 };
                    stateMachine.Notify(1, args);
                }
                else
                {
                    stateMachine.SetState((int)AnimalState.Die);
                }
                Messager.onAnimalKilled(this);
                SetAnimalInfraredMode();
            }
        }
    }
    /*========================动物的初始化 start=============*/
    void Start()
    {
        // InitView reads animalData, so SetAnimalData must have run before the first frame.
        InitView();
        InitDisplay();
        prePosition = Vector3.zero;
        // mCurrentId of -1 means no state was set yet; an animal already given a state keeps it.
        if (stateMachine.mCurrentId == -1)
        {
            InitGround();
            stateMachine.SetState((int)AnimalState.Idle);
        }
        isStarted = true;
    }

    public void InitView()
    {
        // Below Low performance nothing is done. Otherwise non-birds get a shadow registered and
        // the breathing clip looped on animation layer 12, which plays above clips on lower
        // layers.
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() != PerformanceManager.PerformanceLevel.Low)
        {
            if (SingletonUnity<ViewManager>.HasInstance && this.animalData.animalType != AnimalData.AnimalType.Bird)
            {
                SingletonUnity<ViewManager>.Instance.RegisterAnimalShadow(this);
            }

            if (this.animalData.animalType != AnimalData.AnimalType.Bird)
            {
                AnimationState breatheState = GetComponent<Animation>()["Breathe_Heartbeat"];
                if (breatheState != null)
                {
                    breatheState.wrapMode = WrapMode.Loop;
                    breatheState.layer = 12;
                    base.GetComponent<Animation>().Play("Breathe_Heartbeat");
                }
            }
        }
    }

    public void InitBodyRender()
    {
    }
    public void InitDisplay()
    {
        // Creates the overlay from the AnimDisplay resource under the first UIRoot at unit scale;
        // Recycle does not create a new one.
        this.DisplayGameObject = Instantiate(Resources.Load("AnimDisplay")) as GameObject;
        GameObject uiRoot = UIRoot.list[0].gameObject;
        this.DisplayGameObject.transform.parent = uiRoot.transform;
        this.DisplayGameObject.transform.localScale = Vector3.one;
        if (DisplayGameObject != null)
        {
            SetAnimDisplay(this.DisplayGameObject);
        }
    }
    public void StartAttack()
    {
        // Only a live animal with no leg shot starts the attack run, and only while the game has
        // not ended for it.
        if (!HasLegShot && IsAlive && !isGameEnd)
        {
            stateMachine.SetState((int)AnimalState.AttackRun);
        }
    }
    
    public void StartLastShow()
    {
        // Saves the current clip speed for EndLastShow, then nearly freezes the clip at 0.0001;
        // movement stops through isStartLastShow.
        lastAnimSpeed = -1f;
        if (this.currentAnimState != null)
        {
            lastAnimSpeed = this.currentAnimState.speed;
        }
        this.isStartLastShow = true;
        this.SetPlayAnimSpeed(0.0001f);
    }

    /*========================动物的初始化  end=============*/

    void Update()
    {
        // Order matters: the overlay uses last frame's position, the states then choose movement
        // settings, and movement applies them.
        UpdateAnimInfo();
        stateMachine.Update();
        UpdateAnimPositon();
    }

    public override void Awake()
    {
        base.Awake();
        // The bound collider is a sphere kept as a disabled trigger until SettingBoundEnable turns
        // it on.
        boundCollider = base.GetComponent<SphereCollider>();
        boundCollider.isTrigger = true;
        boundCollider.enabled = false;
        adjustors = new Adjustor[3];
        animationComponent = base.GetComponent<Animation>();
        stateMachine = new StateMachine<Animal>(this, 11);
        stateMachine.AddState(new Idle(this), (int)AnimalState.Idle);
        stateMachine.AddState(new Walk(this), (int)AnimalState.Walk);
        stateMachine.AddState(new Vigilance(this), (int)AnimalState.Alert);
        stateMachine.AddState(new Flee(this), (int)AnimalState.Flee);
        stateMachine.AddState(new Hit(this), (int)AnimalState.Hit);
        stateMachine.AddState(new Die(this), (int)AnimalState.Die);
        stateMachine.AddState(new AttackRun(this), (int)AnimalState.AttackRun);
        stateMachine.AddState(new Attack(this), (int)AnimalState.Attack);
        stateMachine.AddState(new BirdFly(this), (int)AnimalState.Bird_Fly);
        stateMachine.AddState(new BirdDie(this), (int)AnimalState.Bird_Die);
        stateMachine.AddState(new Stun(this), (int)AnimalState.Stun);
        spawnTime = Time.time;
        levelManager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        // Gathered once here; DoMoreDetect loops over this array on every ray test.
        skinnedCollisionHelpers = base.GetComponentsInChildren<SkinnedCollisionHelper>();
    }

    private VectorXZ CalcuDirection()
    {
        // Adds each adjustor's contribution to the navigation direction and caps the length at 1.
        // Shorter results are kept, since UpdateAnimPositon uses only the heading.
        VectorXZ vectorXZ = navigation.CalculateDirection(this);

        for (int i = 0; i < adjustors.Length; i++)
        {
            if (adjustors[i] != null)
            {
                vectorXZ += adjustors[i].CalculateDirection(this);
            }
        }
        if (vectorXZ.Magnitude > 1f)
        {
            vectorXZ.Normalize();
        }
        return vectorXZ;
    }

    #region UpdateAnimSpeed
    private void UpdateAnimSpeed()
    {
        // While synced the clip follows movement: speed 3 with referenceSpeed 6 plays at 0.5.
        if (IsAnimSpeedSynced)
        {
            float animSpeed = speed / referenceSpeed;
            this.SetPlayAnimSpeed(animSpeed);
        }
    }
    #endregion

    private IEnumerator StopFor(float stopTime)
    {
        // Pauses movement and the current clip for stopTime seconds, then restores the lock state
        // and speed saved at the start. If a different clip was played in the meantime, the saved
        // speed is written to that clip.
        bool lastMoveLocked = this.IsMoveLocked;
        this.IsMoveLocked = true;
        float savedSpeed = 0f;
        if (CurrentAnimState != null)
        {
            savedSpeed = CurrentAnimState.speed;
            CurrentAnimState.speed = 0f;
        }
        yield return new WaitForSeconds(stopTime);
        this.IsMoveLocked = lastMoveLocked;
        if (CurrentAnimState != null)
        {
            CurrentAnimState.speed = savedSpeed ;
        }
    }

    /*========================对象池动物回收============*/
    IEnumerator WaitRecyleNearKillAnimal(float recyleTime)
    {
        yield return new WaitForSeconds(recyleTime);
        Singleton<AnimalFactroy>.Instance.DestroyAnimal(this, false);
    }
    /*========================对象池动物回收============*/

    public AnimalAudioData AnimalAudio
    {
        get
        {
            return animalAudioData;
        }
        set
        {
            animalAudioData = value;
        }
    }

    public AnimalData Data
    {
        get
        {
            return animalData;
        }
    }

    public Animation AnimationComponent
    {
        get
        {
            return animationComponent;
        }
    }

    public AnimationState CurrentAnimState
    {
        get
        {
            return currentAnimState;
        }
    }

    public AnimationType CurrentAnimType
    {
        get
        {
            return currentAnimType;
        }
    }

    public bool HasLegShot
    {
        get
        {
            for (int i = 0; i < lst_shotinfo.Count; i++)
            {
                // Matches only the exact name "Leg", unlike the substring tests used elsewhere.
                if (lst_shotinfo[i].bodyData.BodyName.CompareTo("Leg") == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool IsAnimSpeedSynced
    {
        get
        {
            return isAnimSpeedSynced;
        }
        set
        {
            isAnimSpeedSynced = value;
        }
    }

    public bool IsBraking
    {
        get
        {
            return isBraking;
        }
        set
        {
            isBraking = value;
        }
    }

    public bool IsWeaponActive
    {
        get
        {
            // True while the player's weapon is in scope, and false when there is no GameManger.
            return SingletonDontDestoryUnity<GameManger>.HasInstance && SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.Weapon.InScope;
        }
    }

    public bool IsAttackEngaged
    {
        get
        {
            // Also true after SetGameEnd, which makes isCanStartAttack refuse everyone else.
            return IsAttackOrGameEnd || stateMachine.CurrentId == (int)AnimalState.AttackRun;
        }
    }

    public bool IsFleeing
    {
        get
        {
            return stateMachine.CurrentId == (int)AnimalState.Flee;
        }
    }

    public bool IsAttackOrGameEnd
    {
        get
        {
            return stateMachine.CurrentId == (int)AnimalState.Attack || isGameEnd;
        }
    }

    public bool IsAlive
    {
        get
        {
            return isAlive;
        }
        set
        {
            isAlive = value;
        }
    }

    public bool IsMoveLocked
    {
        get
        {
            return isMoveLocked;
        }
        set
        {
            isMoveLocked = value;
        }
    }

    public bool IsStay
    {
        get
        {
            return isStay;
        }
        set
        {
            isStay = value;
        }
    }

    public bool IsMarked
    {
        get
        {
            return isMarked;
        }
        set
        {
            isMarked = value;
        }
    }

    public Collider BoundCollider
    {
        get
        {
            return boundCollider;
        }
    }

    public FSMState<Animal> CurrentState
    {
        get
        {
            return stateMachine.CurrentState;
        }
    }

    public int RegionIndex
    {
        get
        {
            return regionIndex;
        }
        set
        {
            regionIndex = value;
        }
    }

    public Navigation CurrentNavigation
    {
        get
        {
            return navigation;
        }
    }

    public Node NavigationNode
    {
        get
        {
            if (CurrentNavigation != null)
            {
                // Target of the current navigation, or null before any AnimGo.
                return CurrentNavigation.TargetNode;
            }
            return null;
        }
    }

    public Node LastNode
    {
        get
        {
            return lastNode;
        }
    }

    public Renderer BodyRenderer
    {
        get
        {
            return BodyRender;
        }
    }

    public float SpawnTime
    {
        get
        {
            return spawnTime;
        }
    }

    public float KillTime
    {
        get
        {
            return killTime;
        }
    }

    public float ReferenceSpeed
    {
        get
        {
            return referenceSpeed;
        }
        set
        {
            referenceSpeed = value;
        }
    }

    public float SpeedAccel
    {
        get
        {
            return speedAccel;
        }
        set
        {
            speedAccel = value;
        }
    }

    public float DeccSpeed
    {
        get
        {
            return deccSpeed;
        }
        set
        {
            deccSpeed = value;
        }
    }

    public float MaxSpeed
    {
        get
        {
            return maxSpeed;
        }
        set
        {
            maxSpeed = value;
        }
    }

    public float MinSpeed
    {
        get
        {
            return minSpeed;
        }
        set
        {
            minSpeed = value;
        }
    }

    public float TurnSpeed
    {
        get
        {
            return turnSpeed;
        }
        set
        {
            turnSpeed = value;
        }
    }

    public float Heading
    {
        get
        {
            // Read through MathUtil.WrapDegrees; the setter writes the raw degrees it is given.
            return MathUtil.WrapDegrees(base.transform.eulerAngles.y);
        }
        set
        {
            Vector3 eulerAngles = base.transform.eulerAngles;
            eulerAngles.y = value;
            base.transform.eulerAngles = eulerAngles;
        }
    }

    public float TurnAcc
    {
        get
        {
            return turnAcc;
        }
        set
        {
            turnAcc = value;
        }
    }

    public float KillValue
    {
        get
        {
            return killValue;
        }
    }

    public float OriginKillValue
    {
        get
        {
            return originKillValue;
        }
        set
        {
            originKillValue = value;
        }
    }

    public float HealthRatio
    {
        get
        {
            // Same fraction the health bar shows.
            return Mathf.Clamp01(killValue / originKillValue);
        }
    }

    public float AnimLength
    {
        get
        {
            // Unlike GetAnimLength, this ignores playback speed and needs a current state.
            return currentAnimState.length;
        }
    }

    public float Radius
    {
        get
        {
            return radius;
        }
        set
        {
            radius = value;
        }
    }

    public float Height
    {
        get
        {
            return height;
        }
        set
        {
            height = value;
        }
    }

    public float EmptyRadius
    {
        get
        {
            return emptyRadius;
        }
        set
        {
            emptyRadius = value;
        }
    }

    public float Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
        }
    }

    public StateMachine<Animal> AnimalStateMachine
    {
        get
        {
            return stateMachine;
        }
    }

    public Vector3 Velocity
    {
        get
        {
            return velocity;
        }
    }

    public Vector3 Position
    {
        get
        {
            return base.transform.position;
        }
        set
        {
            base.transform.position = value;
        }
    }

    public Vector3 HeadPosition
    {
        get
        {
            // One height above the origin, half the overlay anchor offset.
            return base.transform.position + Vector3.up * height;
        }
    }

    public VectorXZ Forward
    {
        get
        {
            // The cast keeps the horizontal part, and the setter writes y as 0.
            return (VectorXZ)base.transform.forward;
        }
        set
        {
            base.transform.forward = value.toVector3(0f);
        }
    }
}
/*===============================动物 end===========================*/
