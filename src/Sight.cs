using UnityEngine;

/// <summary>
/// The scope of the weapon: zoom between MinZoom and MaxZoom (the weapon's maxPower), and the
/// thermal view of the goggles in use, which comes on after their PutOnTime and heats up their
/// battery (Battery, 1 = cool) over batteryLife seconds.
/// </summary>
public class Sight : MonoBehaviour
{
    public enum SightType
    {
        Normal,
        Scope
    }

    private Weapon weapon;
    private float maxZoom = 1f;
    private float minZoom = 1f;
    private float zoom;
    private float battery = 1f;
    private float batteryLife;
    private float putOnTime;
    private float infraredTime = -1f;

    public float MaxZoom
    {
        get { return this.maxZoom; }
    }

    public float MinZoom
    {
        get { return this.minZoom; }
    }

    public float Zoom
    {
        get { return this.zoom; }
    }

    public float Battery
    {
        get { return this.battery; }
        set { this.battery = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// True when goggles are in use, so the thermal view can be turned on.
    /// </summary>
    public bool HasGoggles
    {
        get { return this.batteryLife > 0f; }
    }

    public void Init(Weapon owner, WeaponData data)
    {
        this.weapon = owner;
        this.maxZoom = Mathf.Max(data.maxPower, this.minZoom);
        WeaponTableData vision = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseVision());
        if (vision != null)
        {
            this.batteryLife = vision.CurrentData.batteryLife;
            this.putOnTime = vision.CurrentData.PutOnTime;
        }
    }

    /// <summary>
    /// amount 0..1 from the minimum to the maximum zoom; apply sets the camera's view now while
    /// the scope is up (and the plain view when it is down).
    /// </summary>
    public void SetZoomAmount(float amount, bool apply)
    {
        this.zoom = Mathf.Clamp01(amount);
        if (apply && SingletonUnity<PlayerCamera>.HasInstance)
        {
            PlayerCamera playerCamera = SingletonUnity<PlayerCamera>.Instance;
            float power = this.weapon.InScope ? Mathf.Lerp(this.minZoom, this.maxZoom, this.zoom) : 1f;
            playerCamera.GetComponent<Camera>().fieldOfView = playerCamera.DefaultFov / power;
        }
    }

    /// <summary>
    /// Turning the thermal view on needs goggles and a cool battery; it comes after PutOnTime.
    /// </summary>
    public bool SetInfrared(bool on)
    {
        if (!on)
        {
            this.infraredTime = -1f;
            if (SingletonUnity<ViewManager>.HasInstance)
            {
                SingletonUnity<ViewManager>.Instance.SetDefaultMode();
            }
            return true;
        }
        if (!this.HasGoggles || this.battery <= 0f)
        {
            return false;
        }
        this.infraredTime = Time.time + this.putOnTime;
        return true;
    }

    private void Update()
    {
        if (this.infraredTime >= 0f && Time.time >= this.infraredTime)
        {
            this.infraredTime = -1f;
            SingletonUnity<ViewManager>.Instance.SetViewMode(InfraredManager.ViewMode.Infrared);
        }
        if (SingletonUnity<ViewManager>.HasInstance && SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared)
        {
            this.battery -= Time.deltaTime / this.batteryLife;
            if (this.battery <= 0f)
            {
                this.battery = 0f;
                SingletonUnity<ViewManager>.Instance.SetDefaultMode();
            }
        }
    }
}
