/*
 * Confirmation shown after a package purchase. InitPackInfo sets the title and button text and
 * spawns the package's icon prefab under ChildTrans; ClickView closes the dialog as dialog 8.
 */
using UnityEngine;

public class UIBuyPackageOk : MonoBehaviour {

    public UILabel NameLabel;
    PackageData packageData;
    public Transform ChildTrans;
    public UILabel buttonLabel;
    public void ClickView()
    {
        SingletonUnity<MenuUIManager>.Instance.RemoveDialog(8);
        Destroy(this.gameObject);
    }

    public void InitPackInfo(PackageData package)
    {
        packageData = package;
        string prefabName = package.packageName;
        // With no package name the item is a weapon: its display name comes from the weapon table,
        // and its name also picks the prefab, PackageIcon/<weapon>_Package.
        if (string.IsNullOrEmpty(prefabName))
        {
            prefabName = package.weaponName;
            WeaponData weaponData = DataManager.GetWeaponTableData(prefabName).CurrentData;
            NameLabel.text = weaponData.GetGunDisplayName();
        }
        else
        {
            NameLabel.text = package.packageName;
        }

        if (string.IsNullOrEmpty(package.weaponName))
        {
            buttonLabel.text = LocalizationText.GetLocalizeTextByKey("BtnOk");
        }
        else
        {
            buttonLabel.text = LocalizationText.GetLocalizeTextByKey("BtnView");
        }
        // Scale and position are reset after parenting, so the icon sits at ChildTrans's origin at
        // its prefab size.
        GameObject packInstance = Instantiate(Resources.Load("PackageIcon/" + prefabName + "_Package")) as GameObject;
        packInstance.transform.parent = ChildTrans;
        packInstance.transform.localScale = Vector3.one;
        packInstance.transform.localPosition = Vector3.zero;
        SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_PACK_OPEN);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
