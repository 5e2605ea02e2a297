using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main camera of a level (with Camera and Animation). In play a finger or mouse drag turns
/// the view, slower when zoomed; an attacking animal draws the view to it; the kill camera
/// follows the bullet of the shot that completes the goal; the show case pans over the scene
/// before the level starts.
/// </summary>
public class PlayerCamera : SingletonUnity<PlayerCamera>
{
    public enum State
    {
        Play,
        AttackRun,
        Attack,
        LastShow,
        ShowCase
    }

    // Degrees per screen pixel at the plain field of view.
    public float TurnSpeed = 0.15f;

    public float MinPitch = -40f;

    public float MaxPitch = 40f;

    public float ShowCaseSpeed = 8f;

    public float LastShowTime = 1.5f;

    // Motion modes: the truck's route (its LookNodes also limit how far the view turns) and speed.
    public CameraPath truckPath;

    public float TruckSpeed = 2f;

    private float truckTime = -1f;
    private float[] truckAngles = new float[4];

    private State state;
    private Camera cameraComponent;
    private float defaultFov = 60f;
    private float yaw;
    private float pitch;
    private bool dragging;
    private Vector3 lastMouse;
    private Quaternion lookFrom;
    private Vector3 lookTarget;
    private float lookTime;
    private float lookDuration;
    private Vector3 homePosition;
    private Quaternion homeRotation;
    private Animal lastAnimal;
    private GameObject bullet;
    private Vector3 bulletFrom;
    private Vector3 bulletTo;
    private float lastTime;
    private float lastFov;

    /// <summary>
    /// The view direction.
    /// </summary>
    public Vector3 Forward
    {
        get { return base.transform.forward; }
    }

    /// <summary>
    /// The camera position.
    /// </summary>
    public Vector3 Position
    {
        get { return base.transform.position; }
    }

    /// <summary>
    /// The plain field of view, which the scope divides by its zoom.
    /// </summary>
    public float DefaultFov
    {
        get { return this.defaultFov; }
    }

    /// <summary>
    /// Aim sway in degrees (the weapon's Shake while aiming, 0 otherwise).
    /// </summary>
    public float Sway { get; set; }

    protected override void Awake()
    {
        base.Awake();
        this.cameraComponent = base.GetComponent<Camera>();
        this.defaultFov = this.cameraComponent.fieldOfView;
        this.homePosition = base.transform.position;
        this.homeRotation = base.transform.rotation;
        this.SyncAngles();
    }

    private void SyncAngles()
    {
        this.yaw = base.transform.eulerAngles.y;
        this.pitch = MathUtil.WrapDegrees(base.transform.eulerAngles.x);
    }

    public bool IsDoingLastShow()
    {
        return this.state == State.LastShow;
    }

    public void SetCameraState(State newState)
    {
        this.state = newState;
        if (newState == State.Play)
        {
            this.SyncAngles();
        }
    }

    /// <summary>
    /// Turns the view to the point over time (an attacking animal's head).
    /// </summary>
    public void LookAttackAnimal(Vector3 position, float time)
    {
        this.lookFrom = base.transform.rotation;
        this.lookTarget = position;
        this.lookTime = 0f;
        this.lookDuration = time;
    }

    public void LookAtAnimalPart(Vector3 position, float time)
    {
        this.LookAttackAnimal(position, time);
    }

    public void UpdateLookAtAnimalPart(Vector3 position)
    {
        this.lookTarget = position;
    }

    public void StartShowCase()
    {
        this.homePosition = base.transform.position;
        this.homeRotation = base.transform.rotation;
        this.SyncAngles();
        this.state = State.ShowCase;
    }

    public void EndShowCase()
    {
        base.transform.position = this.homePosition;
        base.transform.rotation = this.homeRotation;
        this.SetCameraState(State.Play);
    }

    /// <summary>
    /// Freezes the animals, hides the play screens and flies after the bullet from the muzzle to
    /// the hit point along GameManger.BulletMotionCurve; then the animal takes the hit.
    /// </summary>
    public void StartLastShow(Animal animal, List<Animal> animals, Animal.ShotInfo shotInfo)
    {
        this.homePosition = base.transform.position;
        this.homeRotation = base.transform.rotation;
        this.lastAnimal = animal;
        this.lastTime = 0f;
        this.lastFov = this.cameraComponent.fieldOfView;
        this.cameraComponent.fieldOfView = this.defaultFov;
        this.state = State.LastShow;
        List<Animal> all = ListedUnity<Animal>.List;
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].IsAlive && all[i].gameObject.active)
            {
                all[i].StartLastShow();
            }
        }
        Player player = SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer;
        this.bulletFrom = player != null ? player.Weapon.BulletTransform.position : base.transform.position;
        this.bulletTo = (shotInfo.hitResults != null && animal.Data.animalType != AnimalData.AnimalType.Bird) ? Animal.GetShowBloodHitPoint(shotInfo.hitResults) : Vector3.zero;
        if (this.bulletTo == Vector3.zero)
        {
            this.bulletTo = animal.HeadPosition;
        }
        this.bullet = SingletonUnity<PoolManager>.Instance.ActiveGameObject("WeaponFire/InstantBullet");
        if (this.bullet != null)
        {
            MotionBullet motion = this.bullet.GetComponent<MotionBullet>();
            this.bullet.transform.position = this.bulletFrom;
            this.bullet.transform.forward = this.bulletTo - this.bulletFrom;
            this.bullet.SetActiveRecursively(true);
            motion.speed = Vector3.Distance(this.bulletFrom, this.bulletTo) / this.LastShowTime;
            motion.lifeTime = this.LastShowTime;
            motion.Init(this.bulletTo - this.bulletFrom);
        }
        SingletonUnity<GameInUIManager>.Instance.SetState(GameInUIManager.State.GameLastShowState);
        SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.BULLET_TIME);
        SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.BULLET_FLY);
    }

    private void EndLastShow()
    {
        base.transform.position = this.homePosition;
        base.transform.rotation = this.homeRotation;
        this.cameraComponent.fieldOfView = this.lastFov;
        this.SetCameraState(State.Play);
        List<Animal> all = ListedUnity<Animal>.List;
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].isStartLastShow && all[i].IsAlive && all[i].gameObject.active)
            {
                all[i].EndLastShow();
            }
        }
        this.lastAnimal.ProcessingHit(true);
        this.lastAnimal = null;
        GameInUIManager ui = SingletonUnity<GameInUIManager>.Instance;
        if (ui.CurrentState == GameInUIManager.State.GameLastShowState && SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLeveState == LevelManager.LevelState.NONE)
        {
            ui.SetState(GameInUIManager.State.GamePlayState);
        }
    }

    private void LateUpdate()
    {
        Animation cameraAnimation = base.GetComponent<Animation>();
        if (cameraAnimation != null && cameraAnimation.isPlaying)
        {
            // A camera clip (an animal's attack) moves the camera itself.
            return;
        }
        switch (this.state)
        {
        case State.Play:
            this.UpdateTurn();
            this.UpdateTruck();
            // The sway drifts slowly on two axes, like a breathing hold.
            float now = Time.time;
            base.transform.rotation = Quaternion.Euler(this.pitch + Mathf.Sin(now * 0.9f) * this.Sway, this.yaw + Mathf.Sin(now * 1.3f + 1f) * this.Sway, 0f);
            break;
        case State.AttackRun:
        case State.Attack:
            this.lookTime += Time.deltaTime;
            Quaternion look = Quaternion.LookRotation(this.lookTarget - base.transform.position);
            base.transform.rotation = Quaternion.Slerp(this.lookFrom, look, this.lookDuration > 0f ? Mathf.Clamp01(this.lookTime / this.lookDuration) : 1f);
            break;
        case State.ShowCase:
            this.yaw += this.ShowCaseSpeed * Time.deltaTime;
            base.transform.rotation = Quaternion.Euler(this.pitch, this.yaw, 0f);
            break;
        case State.LastShow:
            this.lastTime += Time.deltaTime;
            float progress = Mathf.Clamp01(this.lastTime / this.LastShowTime);
            AnimationCurve curve = SingletonDontDestoryUnity<GameManger>.Instance.BulletMotionCurve;
            Vector3 along = Vector3.Lerp(this.bulletFrom, this.bulletTo, (curve != null && curve.length > 0) ? curve.Evaluate(progress) : progress);
            Vector3 direction = (this.bulletTo - this.bulletFrom).normalized;
            base.transform.position = along - direction * 1.5f + Vector3.up * 0.3f;
            base.transform.rotation = Quaternion.LookRotation(this.bulletTo - base.transform.position);
            if (progress >= 1f)
            {
                this.EndLastShow();
            }
            break;
        }
    }

    /// <summary>
    /// In play on a Motion mode level the truck drives the route once: the view starts along its
    /// heading, turns only within the route's angles and bounces with the truck's shock and spring.
    /// </summary>
    private void UpdateTruck()
    {
        LevelData.GameMode mode = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData.gameMode;
        GameInUIManager ui = SingletonUnity<GameInUIManager>.Instance;
        if (this.truckPath == null || (mode != LevelData.GameMode.Motion_Hunt_Mode && mode != LevelData.GameMode.Motion_Wave_Mode) || ui == null || ui.CurrentState != GameInUIManager.State.GamePlayState)
        {
            return;
        }
        Vector3 position = Vector3.zero;
        Quaternion rotation = Quaternion.identity;
        if (this.truckTime < 0f)
        {
            this.truckPath.InitCurve(true);
            this.truckPath.Evaluate(0f, ref position, ref rotation);
            this.yaw = rotation.eulerAngles.y;
            this.truckTime = 0f;
        }
        this.truckTime = Mathf.Min(1f, this.truckTime + this.TruckSpeed * Time.deltaTime / this.truckPath.PathLength);
        this.truckPath.Evaluate(this.truckTime, ref position, ref rotation, ref this.truckAngles);
        WeaponData truck = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseTruck()).CurrentData;
        position.y += this.truckTime < 1f ? Mathf.Sin(Time.time * 30f * truck.frequency) * truck.shock * 0.1f : 0f;
        base.transform.position = position;
        Vector3 heading = rotation.eulerAngles;
        this.yaw = heading.y + Mathf.Clamp(MathUtil.RotationDir(heading.y, this.yaw), -this.truckAngles[0], this.truckAngles[1]);
        this.pitch = Mathf.Clamp(this.pitch, MathUtil.WrapDegrees(heading.x) - this.truckAngles[2], MathUtil.WrapDegrees(heading.x) + this.truckAngles[3]);
    }

    /// <summary>
    /// Drags turn the view only in play, while the player may aim and the zoom slider is not held.
    /// </summary>
    private void UpdateTurn()
    {
        GameInUIManager ui = SingletonUnity<GameInUIManager>.Instance;
        Player player = SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer;
        bool allowed = ui != null && ui.CurrentState == GameInUIManager.State.GamePlayState && player != null && player.CanShoot;
        if (allowed && ui.SightPanel.active)
        {
            GameInSightUIControl sight = ui.SightPanel.GetComponent<GameInSightUIControl>();
            allowed = sight == null || !sight.uiSightSlider.IsDragSightSlider();
        }
        if (!allowed || !Input.GetMouseButton(0))
        {
            this.dragging = false;
            return;
        }
        Vector3 mouse = Input.mousePosition;
        if (this.dragging)
        {
            float speed = this.TurnSpeed * this.cameraComponent.fieldOfView / this.defaultFov;
            this.yaw += (mouse.x - this.lastMouse.x) * speed;
            this.pitch = Mathf.Clamp(this.pitch - (mouse.y - this.lastMouse.y) * speed, this.MinPitch, this.MaxPitch);
        }
        this.dragging = true;
        this.lastMouse = mouse;
    }
}
