/*
 * PackageData holds a package's contents and prices, and PackageInfoItem shows one entry of it,
 * selected by the id passed to Init. Id 0 shows the weapon's display name plus an icon prefab
 * instantiated under the item. Ids 1 to 5 show a localized name, a count and an atlas sprite
 * resized to its atlas size. Init has to run before ClickViewButton, which sends the stored data
 * to the menu manager.
 */
using System.Reflection;
using UnityEngine;


[Obfuscation(Exclude = true)]
public class PackageData
{
	public string packageName;
	public int packageCount;
	public string weaponName;
	public int weaponClass;
	public int drinkCount;
	public int batteryCount;
	public int summonerCount;
	public int diamondCount;
	public int CoinCount;
	public bool isHaveBuy;
	/// <summary>
	/// Costs and the time limit start at -1 unless assigned.
	/// </summary>
	public int diamondCost = -1;
	public int dollarCost = -1;
	public int limitTime = -1;
	public bool isDialogTips;
	public float originalP = 6.99f;
}
public class PackageInfoItem : MonoBehaviour {
	public UISprite ShowViewSprite;
	public UISprite InfoSprite;
	public UILabel InfoValueLabel;
	public UILabel InfoNameLabel;
	private int showId;
	private PackageData packageData;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Init(PackageData data,int id)
	{
		packageData = data;
		showId = id;
		// Ids other than 0 to 5 match no case and leave the item unchanged.
		switch (showId)
		{
			case 0:
				WeaponData gunData = DataManager.GetWeaponTableData(data.weaponName).CurrentData;
				InfoNameLabel.text = gunData.GetGunDisplayName();
				NGUITools.SetActive(InfoValueLabel.gameObject, false);
                
				// The prefab path is built from the weapon name: a weaponName of "X" loads
				// "PackageIcon/X_Package".
				GameObject iconObject = GameObject.Instantiate(Resources.Load("PackageIcon/" + data.weaponName + "_Package")) as GameObject;
				// Parented first, then given unit scale and zero position, so the icon sits at
				// this item's origin at the item's own scale.
				iconObject.transform.parent = transform;
				iconObject.transform.localScale = Vector3.one;
				iconObject.transform.localPosition = Vector3.zero;
              
				// The weapon row shows the prefab icon in place of the info sprite and count
				// label.
				InfoSprite.enabled = false;
				NGUITools.SetActive(ShowViewSprite.gameObject, false);
				break;
			case 1:
				InfoNameLabel.text = LocalizationText.GetLocalizeTextByKey("StunGrenade");
				// Consumable counts get an "x" prefix; the gem and cash cases show the bare
				// number.
				InfoValueLabel.text = "x" + data.drinkCount.ToString();
				InfoSprite.spriteName = "icon_boom";
				UISpriteData atlasSprite = InfoSprite.GetAtlasSprite();
				// Copying the atlas entry's size stops the new sprite from inheriting the previous
				// sprite's dimensions.
				InfoSprite.height = atlasSprite.height;
				InfoSprite.width = atlasSprite.width;
				NGUITools.SetActive(ShowViewSprite.gameObject, false);
				break;
			case 2:
				InfoNameLabel.text = LocalizationText.GetLocalizeTextByKey("EfficientCoolant");
				InfoValueLabel.text = "x" + data.batteryCount.ToString();
				InfoSprite.spriteName = "icon_coolant"; 
				UISpriteData atlasSprite2 = InfoSprite.GetAtlasSprite();
				InfoSprite.height = atlasSprite2.height;
				InfoSprite.width = atlasSprite2.width;
				NGUITools.SetActive(ShowViewSprite.gameObject, false);
				break;
			case 3:
				InfoNameLabel.text = LocalizationText.GetLocalizeTextByKey("AnimalSummoner");
				InfoValueLabel.text = "x" + data.summonerCount.ToString();
				InfoSprite.spriteName = "icon_noname";
				UISpriteData atlasSprite3 = InfoSprite.GetAtlasSprite();
				InfoSprite.height = atlasSprite3.height;
				InfoSprite.width = atlasSprite3.width;
				NGUITools.SetActive(ShowViewSprite.gameObject, false);
				break;
			case 4:
				InfoNameLabel.text = LocalizationText.GetLocalizeTextByKey("Gems");
				InfoValueLabel.text = data.diamondCount.ToString();
				InfoSprite.spriteName = "icon_gem";
				UISpriteData atlasSprite4 = InfoSprite.GetAtlasSprite();
				InfoSprite.height = atlasSprite4.height;
				InfoSprite.width = atlasSprite4.width;
				NGUITools.SetActive(ShowViewSprite.gameObject, false);
				break;
			case 5:
				InfoNameLabel.text = LocalizationText.GetLocalizeTextByKey("Cash");
				InfoValueLabel.text = data.CoinCount.ToString();
				InfoSprite.spriteName = "icon_money";
				UISpriteData atlasSprite5 = InfoSprite.GetAtlasSprite();
				InfoSprite.height = atlasSprite5.height;
				InfoSprite.width = atlasSprite5.width;
				NGUITools.SetActive(ShowViewSprite.gameObject, false);
				break;
		}
    
		
	}
	public void ClickViewButton()
	{
		// The package's weaponClass is passed on as the weapon index together with the whole
		// package.
		int weaponIndex = packageData.weaponClass;

		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.SpecialOfferWeaponState, MenuUIManager.UIState.UnknowState, weaponIndex, packageData);
	}
}
