using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hunter on the main camera: the gun in use (Weapon), the knife for an animal's attack
/// (NearWeapon) and the items used in this level. Made by GameManger.CreaterPlayer.
/// </summary>
public class Player : MonoBehaviour
{
    public enum PropType
    {
        Drink,
        Battery
    }

    private Weapon weapon;
    private NearWeapon nearWeapon;
    private bool[] usedProps = new bool[2];
    private bool ready;
    private bool attacking;

    public Weapon Weapon
    {
        get { return this.weapon; }
    }

    public NearWeapon NearWeapon
    {
        get { return this.nearWeapon; }
    }

    /// <summary>
    /// True once an attacking animal has got the player; nothing more can be done.
    /// </summary>
    public bool IsDead { get; set; }

    /// <summary>
    /// True while the player may aim and shoot.
    /// </summary>
    public bool CanShoot
    {
        get { return this.ready && !this.attacking && !this.IsDead; }
    }

    private void Awake()
    {
        Transform cameraTransform = SingletonUnity<PlayerCamera>.Instance.transform;
        base.transform.parent = cameraTransform;
        base.transform.localPosition = Vector3.zero;
        base.transform.localRotation = Quaternion.identity;
        this.weapon = base.gameObject.AddComponent<Weapon>();
        this.weapon.Init(DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon()).CurrentData);
        GameObject near = UnityEngine.Object.Instantiate(Resources.Load("NeedRecord/Weapon/NearWeapon")) as GameObject;
        Vector3 position = near.transform.localPosition;
        Quaternion rotation = near.transform.localRotation;
        near.transform.parent = cameraTransform;
        near.transform.localPosition = position;
        near.transform.localRotation = rotation;
        this.nearWeapon = near.GetComponent<NearWeapon>();
        this.nearWeapon.SetState(3);
        this.nearWeapon.SetWeaponVisual(false);
        // The gun comes up when the level starts (SetWeaponIn).
        this.SetWeaponVisual(false);
    }

    /// <summary>
    /// The level starts: the gun comes up and the player may act.
    /// </summary>
    public void SetWeaponIn()
    {
        this.ready = true;
        this.attacking = false;
        this.IsDead = false;
        this.usedProps = new bool[2];
        this.SetWeaponVisual(true);
    }

    public void SetWeaponVisual(bool show)
    {
        this.weapon.SetVisual(show);
    }

    public void SetSight(bool scope)
    {
        if (!scope || this.CanShoot)
        {
            this.weapon.SetScope(scope);
        }
    }

    public bool Fire()
    {
        return this.CanShoot && this.weapon.Fire();
    }

    public bool IsUseProp(PropType propType)
    {
        return this.usedProps[(int)propType];
    }

    /// <summary>
    /// The drink (stun grenade) stuns every animal and doubles the time to counter an attack for
    /// the rest of the level; the battery (coolant) cools the goggles at once.
    /// </summary>
    public void UseProp(PropType propType)
    {
        this.usedProps[(int)propType] = true;
        if (propType == PropType.Drink)
        {
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.PLAYER_DRINK);
            DailyQuestManager.AddProgress(DailyQuestManager.DailyQuestType.DailyQuest_UseBoom);
            List<Animal> animals = ListedUnity<Animal>.List;
            for (int i = 0; i < animals.Count; i++)
            {
                if (animals[i].IsAlive && animals[i].gameObject.active)
                {
                    animals[i].Notify(2);
                }
            }
        }
        else
        {
            this.weapon.WeaponSight.Battery = 1f;
        }
    }

    /// <summary>
    /// An animal is about to reach the player: no more aiming or shooting.
    /// </summary>
    public void StartAttack()
    {
        this.attacking = true;
    }

    /// <summary>
    /// Zooms out over time, then takes the scope down.
    /// </summary>
    public void AttackChangeSightTurnState(float time)
    {
        base.StartCoroutine(this.CloseSight(time));
    }

    private IEnumerator CloseSight(float time)
    {
        Sight sight = this.weapon.WeaponSight;
        float start = sight.Zoom;
        for (float t = 0f; t < time && this.weapon.InScope; t += Time.deltaTime)
        {
            sight.SetZoomAmount(Mathf.Lerp(start, 0f, t / time), true);
            yield return null;
        }
        this.weapon.SetScope(false);
    }

    /// <summary>
    /// Puts the gun away after time, to take the knife.
    /// </summary>
    public void ChangeWeapon(float time)
    {
        base.Invoke("PutAwayWeapon", time);
    }

    private void PutAwayWeapon()
    {
        this.SetWeaponVisual(false);
    }

    public void ShowNearWeapon(bool show)
    {
        this.nearWeapon.SetWeaponVisual(show);
        if (show)
        {
            this.nearWeapon.SetState(0);
        }
    }

    /// <summary>
    /// The attack was countered: the gun comes back.
    /// </summary>
    public void FinishAttackState()
    {
        base.CancelInvoke("PutAwayWeapon");
        this.attacking = false;
        this.SetWeaponVisual(true);
    }

    /// <summary>
    /// Plays the camera clip "attackCamera_&lt;resName&gt;" of the animal that got the player.
    /// </summary>
    public void PlayCameraAnim(AnimalData animalData)
    {
        SingletonUnity<PlayerCamera>.Instance.GetComponent<Animation>().Play("attackCamera_" + animalData.resName);
    }

    public void LevelEnd()
    {
        this.ready = false;
        base.StopAllCoroutines();
        this.weapon.SetScope(false);
        this.SetWeaponVisual(false);
        this.nearWeapon.SetWeaponVisual(false);
    }

    public void DestroyWeapon()
    {
        this.weapon.DestroyModel();
        if (this.nearWeapon != null)
        {
            UnityEngine.Object.Destroy(this.nearWeapon.gameObject);
        }
    }
}
