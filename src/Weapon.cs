using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gun in the player's hands: its model on the camera, the magazine and reload, the scope and
/// the shot. A shot is a ray from the screen centre (a shotgun fires numsShot of them) tested
/// against the animals' bound spheres and then their body parts.
/// </summary>
public class Weapon : MonoBehaviour
{
    /// <summary>
    /// What one shot did to one animal: the damage it carries and the body parts it crossed.
    /// </summary>
    public class WeaponShotInfo
    {
        public float damage;

        public List<Animal.HitResult> hitResults = new List<Animal.HitResult>();
    }

    private WeaponData weaponData;
    private Sight sight;
    private SightReticle reticle;
    private GameObject model;
    private Hand hand;
    private Transform bulletTransform;
    private bool inScope;
    private bool visual = true;
    private bool reloading;
    private int bullets;
    private float readyTime;

    public bool InScope
    {
        get { return this.inScope; }
    }

    /// <summary>
    /// True while the magazine is being refilled.
    /// </summary>
    public bool IsReloading
    {
        get { return this.reloading; }
    }

    /// <summary>
    /// Rounds left in the magazine.
    /// </summary>
    public int Bullets
    {
        get { return this.bullets; }
    }

    public Sight WeaponSight
    {
        get { return this.sight; }
    }

    public SightReticle Reticle
    {
        get { return this.reticle; }
    }

    public WeaponData Data
    {
        get { return this.weaponData; }
    }

    public SightType CurrentSightType
    {
        get
        {
            return (SingletonUnity<ViewManager>.HasInstance && SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared) ? SightType.INFRARED : SightType.NORMAL;
        }
    }

    public Transform BulletTransform
    {
        get { return this.bulletTransform; }
    }

    /// <summary>
    /// Puts the model of the weapon (from its bundle or local asset) on the camera with the hand
    /// fitted to it. The model may hold a child "BulletTransform" (the muzzle).
    /// </summary>
    public void Init(WeaponData data)
    {
        this.weaponData = data;
        Transform cameraTransform = SingletonUnity<PlayerCamera>.Instance.transform;
        this.model = Singleton<WeaponFactroy>.Instance.CreateWeapon(data.weaponName);
        if (this.model != null)
        {
            Vector3 position = this.model.transform.localPosition;
            Quaternion rotation = this.model.transform.localRotation;
            this.model.transform.parent = cameraTransform;
            this.model.transform.localPosition = position;
            this.model.transform.localRotation = rotation;
            this.bulletTransform = TransformUtil.FindChildTransform(this.model.transform, "BulletTransform");
            this.hand = base.gameObject.AddComponent<Hand>();
            this.hand.AttachToWeapon(this.model);
        }
        if (this.bulletTransform == null)
        {
            this.bulletTransform = this.model != null ? this.model.transform : cameraTransform;
        }
        // The reticle is the SightReticle of the sight panel, or a bare one when the panel has none.
        SightReticle[] reticles = SingletonUnity<GameInUIManager>.HasInstance ? SingletonUnity<GameInUIManager>.Instance.SightPanel.GetComponentsInChildren<SightReticle>(true) : new SightReticle[0];
        this.reticle = reticles.Length > 0 ? reticles[0] : new GameObject("SightReticle").AddComponent<SightReticle>();
        this.reticle.SetVisual(false);
        this.sight = base.gameObject.AddComponent<Sight>();
        this.sight.Init(this, data);
        this.bullets = Mathf.Max(1, data.magazineCapacity);
    }

    public void SetVisual(bool show)
    {
        this.visual = show;
        this.ApplyVisual();
    }

    private void ApplyVisual()
    {
        // The model is out of sight while looking through the scope.
        bool show = this.visual && !this.inScope;
        if (this.model != null)
        {
            this.model.SetActive(show);
        }
        if (this.hand != null)
        {
            this.hand.SetVisual(show);
        }
    }

    /// <summary>
    /// Brings the scope up (sight panel, zoomed view) or takes it down (default view, thermal off).
    /// </summary>
    public void SetScope(bool scope)
    {
        if (this.inScope == scope)
        {
            return;
        }
        this.inScope = scope;
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            NGUITools.SetActive(SingletonUnity<GameInUIManager>.Instance.SightPanel, scope);
        }
        if (scope)
        {
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.SIGHT_USE);
        }
        else
        {
            this.sight.SetInfrared(false);
        }
        this.sight.SetZoomAmount(this.sight.Zoom, true);
        this.ApplyVisual();
    }

    public bool CanFire()
    {
        return !this.reloading && this.bullets > 0 && Time.time >= this.readyTime;
    }

    /// <summary>
    /// Fires one round when the gun is ready; the last round starts the reload.
    /// </summary>
    public bool Fire()
    {
        if (!this.CanFire())
        {
            return false;
        }
        this.bullets--;
        this.readyTime = Time.time + this.weaponData.rechamberTime / this.LoadSpeed();
        Camera camera = SingletonUnity<PlayerCamera>.Instance.GetComponent<Camera>();
        Vector3 target;
        if (this.weaponData.weaponType == WeaponData.WeaponType.Other)
        {
            // A weapon of type Other is the rocket launcher.
            Ray ray = camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
            float distance = 1000f;
            RaycastHit groundHit;
            if (Physics.Raycast(ray, out groundHit, distance, 2048))
            {
                distance = groundHit.distance;
            }
            Animal.SettingBoundEnable(true);
            List<Animal> animals = ListedUnity<Animal>.List;
            for (int i = 0; i < animals.Count; i++)
            {
                RaycastHit hit;
                if (animals[i].BoundCollider != null && animals[i].BoundCollider.enabled && animals[i].BoundCollider.Raycast(ray, out hit, distance))
                {
                    distance = hit.distance;
                }
            }
            Animal.SettingBoundEnable(false);
            target = ray.GetPoint(distance);
            Messager.OnStartRocket(this, target);
        }
        else
        {
            target = this.Shoot(camera);
        }
        Messager.OnWeaponEffect(this, false, target);
        if (this.bullets == 0)
        {
            this.Reload();
        }
        return true;
    }

    private float LoadSpeed()
    {
        return this.weaponData.loadSpeed > 0f ? this.weaponData.loadSpeed : 1f;
    }

    /// <summary>
    /// An external magazine is swapped whole; otherwise each missing round is loaded in turn.
    /// </summary>
    public void Reload()
    {
        if (this.reloading || this.bullets >= this.weaponData.magazineCapacity)
        {
            return;
        }
        float time = this.weaponData.loadLoopTime + this.weaponData.rechamberTime;
        if (this.weaponData.magazinType != WeaponData.MagazineType.External)
        {
            time += this.weaponData.loadStartTime + this.weaponData.loadEndTime + this.weaponData.loadLoopTime * (this.weaponData.magazineCapacity - this.bullets - 1);
        }
        this.reloading = true;
        this.readyTime = Time.time + time / this.LoadSpeed();
    }

    /// <summary>
    /// Hits the nearest animal along each ray that is not behind the terrain (layer 11). Each hit
    /// animal gets one NotifyHit with the parts all its rays crossed; a ray that hits no animal
    /// marks the ground. Then every other animal is alerted. Returns the point aimed at.
    /// </summary>
    private Vector3 Shoot(Camera camera)
    {
        int rays = this.weaponData.weaponType == WeaponData.WeaponType.Shotgun ? Mathf.Max(1, this.weaponData.numsShot) : 1;
        Dictionary<Animal, WeaponShotInfo> shots = new Dictionary<Animal, WeaponShotInfo>();
        List<Animal> hitAnimals = new List<Animal>();
        Vector3 target = Vector3.zero;
        List<Animal> animals = ListedUnity<Animal>.List;
        Animal.SettingBoundEnable(true);
        for (int r = 0; r < rays; r++)
        {
            // Pellets after the first spread over a small cone around the centre.
            Vector3 point = new Vector3(0.5f, 0.5f, 0f);
            if (r > 0)
            {
                point += new Vector3(UnityEngine.Random.Range(-0.03f, 0.03f), UnityEngine.Random.Range(-0.03f, 0.03f), 0f);
            }
            Ray ray = camera.ViewportPointToRay(point);
            float groundDistance = 1000f;
            RaycastHit groundHit;
            bool ground = Physics.Raycast(ray, out groundHit, groundDistance, 2048);
            if (ground)
            {
                groundDistance = groundHit.distance;
            }
            if (r == 0)
            {
                target = ray.GetPoint(groundDistance);
            }
            List<Animal> along = new List<Animal>();
            List<float> distances = new List<float>();
            for (int i = 0; i < animals.Count; i++)
            {
                RaycastHit hit;
                Collider bound = animals[i].BoundCollider;
                if (animals[i].IsAlive && bound != null && bound.enabled && bound.Raycast(ray, out hit, groundDistance))
                {
                    int at = 0;
                    while (at < distances.Count && distances[at] < hit.distance)
                    {
                        at++;
                    }
                    along.Insert(at, animals[i]);
                    distances.Insert(at, hit.distance);
                }
            }
            Animal hitAnimal = null;
            for (int i = 0; i < along.Count && hitAnimal == null; i++)
            {
                List<Animal.HitResult> results = new List<Animal.HitResult>();
                if (along[i].DoMoreDetect(ray, ref results))
                {
                    hitAnimal = along[i];
                    WeaponShotInfo shot;
                    if (!shots.TryGetValue(hitAnimal, out shot))
                    {
                        shot = new WeaponShotInfo();
                        shots.Add(hitAnimal, shot);
                        hitAnimals.Add(hitAnimal);
                    }
                    shot.damage += this.weaponData.damage / rays;
                    for (int j = 0; j < results.Count; j++)
                    {
                        if (shot.hitResults.FindIndex(h => h.BodyName == results[j].BodyName) < 0)
                        {
                            shot.hitResults.Add(results[j]);
                        }
                    }
                    if (r == 0)
                    {
                        target = ray.GetPoint(distances[i]);
                    }
                }
            }
            if (hitAnimal == null && ground)
            {
                Messager.onEnvironmentHit(groundHit);
            }
        }
        Animal.SettingBoundEnable(false);
        for (int i = 0; i < hitAnimals.Count; i++)
        {
            bool startLastCamera = false;
            hitAnimals[i].NotifyHit(shots[hitAnimals[i]], hitAnimals, ref startLastCamera);
            // The kill camera calls ProcessingHit(true) itself once the bullet arrives.
            if (!startLastCamera)
            {
                hitAnimals[i].ProcessingHit(false);
            }
        }
        for (int i = 0; i < animals.Count; i++)
        {
            if (animals[i].IsAlive && animals[i].gameObject.active && !hitAnimals.Contains(animals[i]))
            {
                animals[i].Notify(NotifierEvent.DirectDetection);
            }
        }
        return target;
    }

    /// <summary>
    /// The reticle shows while looking through the scope during play.
    /// </summary>
    private void Update()
    {
        if (this.reloading && Time.time >= this.readyTime)
        {
            this.reloading = false;
            this.bullets = Mathf.Max(1, this.weaponData.magazineCapacity);
        }
        GameInUIManager ui = SingletonUnity<GameInUIManager>.Instance;
        bool playing = ui != null && ui.CurrentState == GameInUIManager.State.GamePlayState;
        // In play the sight panel follows the scope (the kill camera and the attack hide it).
        if (playing && ui.SightPanel.active != this.inScope)
        {
            NGUITools.SetActive(ui.SightPanel, this.inScope);
        }
        this.reticle.SetVisual(this.inScope && playing);
        if (SingletonUnity<PlayerCamera>.HasInstance)
        {
            // Aim sway through the scope grows with the weapon's Shake (1 - stability).
            SingletonUnity<PlayerCamera>.Instance.Sway = (this.inScope && playing) ? this.weaponData.Shake : 0f;
        }
    }

    public void DestroyModel()
    {
        if (this.model != null)
        {
            UnityEngine.Object.Destroy(this.model);
        }
        if (this.hand != null && this.hand.mHand != null)
        {
            UnityEngine.Object.Destroy(this.hand.mHand);
        }
        this.model = null;
    }
}
