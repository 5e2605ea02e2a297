/*
 * Drives one special-offer entry. InitItem binds a PackageData, sets the name label, spawns the
 * icon prefab as a child and, for time-limited offers, starts a countdown. Update shows that
 * countdown each frame until it expires and turns the button into a claim button. ClickShow then
 * either grants the package contents or opens a weapon-offer or package-info screen.
 */
using UnityEngine;
using System;

public class ItemClick : MonoBehaviour
{
    public UILabel Namelabel;
    public UnityEngine.GameObject BtnObject;
    public UILabel TimeUILabel;

    public UnityEngine.GameObject UIAdfree;
    public UILabel BtnLabel;
	/// <summary>
	/// Becomes "BtnClaim" when the countdown ends; ClickShow compares against it to choose between
	/// granting the package and showing details.
	/// </summary>
	private string btnLabelKey = string.Empty;

    private System.Text.StringBuilder sb = new System.Text.StringBuilder(512);

    void Start()
    {

    }

    bool isCounting = false;
    DateTime endTime;

    private void Update()
    {
        if (isCounting)
        {
            TimeSpan remaining = TimeSpan.Zero;
            if (endTime >= DateTime.UtcNow)
            {
                remaining = endTime - DateTime.UtcNow;
            }
            else
            {
                // On expiry, counting stops and this frame still writes 00:00:00 because remaining
                // stays zero.
                btnLabelKey = "BtnClaim";
                BtnLabel.text = LocalizationText.GetLocalizeTextByKey(btnLabelKey);
                isCounting = false;
            }

            sb.Length = 0;
            // Days are folded into hours: 1 day 2 h 3 min 4 s shows as 26:03:04.
            TimeUILabel.text = sb.AppendFormat("{0:D2}:{1:D2}:{2:D2}", remaining.Hours + remaining.Days * 24, remaining.Minutes, remaining.Seconds).ToString();
        }
    }

    public void ClickShow()
    {
        if (btnLabelKey == "BtnClaim")
        {
            AddBuyPackage(packageData);
            BtnObject.SetActive(false);
        }
        else
        {
            // A single-item package that names a weapon opens the weapon offer screen with its
            // weaponClass; anything else opens the package info screen.
            if (packageData.packageCount == 1 && !string.IsNullOrEmpty(packageData.weaponName))
            {
                int weaponType = packageData.weaponClass;
                SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.SpecialOfferWeaponState, MenuUIManager.UIState.UnknowState, weaponType, packageData);
            }
            else
            {
                SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.SpecilaPackageInfoState, packageData);
            }
        }
    }

    private void AddBuyPackage(PackageData packageData)
    {
        // The weapon is stored with state 1, and each counted reward is added only when it is
        // positive.
        if (!string.IsNullOrEmpty(packageData.weaponName))
        {
            PlayerDataManager.SaveWeaponState(packageData.weaponName, 1L);
        }
        if (packageData.drinkCount > 0)
        {
            PlayerDataManager.AddDrink(packageData.drinkCount);
        }
        if (packageData.batteryCount > 0)
        {
            PlayerDataManager.AddBattery(packageData.batteryCount);
        }
        if (packageData.summonerCount > 0)
        {
            PlayerDataManager.AddSummoner(packageData.summonerCount);
        }
        if (packageData.diamondCount > 0)
        {
            PlayerDataManager.AddConisTwo(packageData.diamondCount);
        }
        if (packageData.CoinCount > 0)
        {
            PlayerDataManager.AddCoinsOne(packageData.CoinCount);
        }
    }

    public void InitItem(PackageData packageData)
    {
        this.packageData = packageData;

        // A negative limitTime marks an offer with no time limit, so the timer is hidden.
        if (packageData.limitTime < 0)
        {
            TimeUILabel.enabled = false;
            isCounting = false;
        }
        else
        {
            TimeUILabel.enabled = true;
            isCounting = true;
            endTime = PlayerDataManager.GetFirstStartGameTime(packageData.limitTime);
        }

        string name = packageData.packageName;

        // Without a package name, the weapon name supplies both the label, taken from the weapon
        // table, and the icon path.
        if (string.IsNullOrEmpty(packageData.packageName))
        {
            name = packageData.weaponName;
            Namelabel.text = DataManager.GetWeaponTableData(packageData.weaponName).CurrentData.GetGunDisplayName();
        }
        else
        {
            Namelabel.text = LocalizationText.GetLocalizeTextByKey(name.Replace(" ", string.Empty));
        }

        if (packageData.dollarCost < 0)
        {
            NGUITools.SetActive(UIAdfree, false);
        }

        // Loads the prefab from PackageIcon/<name>_Package and places it at the parent's origin
        // with unit scale.
        GameObject itemObj = GameObject.Instantiate(Resources.Load("PackageIcon/" + name + "_Package")) as GameObject;
        itemObj.transform.parent = transform;
        itemObj.transform.localScale = Vector3.one;
        itemObj.transform.localPosition = Vector3.zero;
    }

    public void ClickBuy()
    {
    }

    private UIClickGet clickGet;

    private PackageData packageData = null;
}
