/*
 * Confirmation dialog for switching weapons. OpenDialog stores the weapon type and id, picks the
 * localized title and text, and shows the object. ClickYes closes the dialog through UITopMenu and
 * opens the shop's weapon view for the stored type and id, while ClickNo only closes it.
 */
using UnityEngine;

public class ChangeWeaponDialog : MonoBehaviour
{
	public void ClickNo()
	{
		SingletonUnity<UITopMenu>.Instance.CloseDialog();
	}

	public void ClickYes()
	{
		SingletonUnity<UITopMenu>.Instance.CloseDialog();
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState, this.weaponType, this.weaponId);
	}

	public void CloseDialog()
	{
		NGUITools.SetActive(base.gameObject, false);
	}

	public void OpenDialog(int type, int id)
	{
		this.weaponType = type;
		this.weaponId = id;
		// TVG weapons get their own text keys, and every other type shares the generic ones.
		if (this.weaponType == (int)WeaponData.WeaponType.TVG)
		{
			this.LabelTitleLabel.text = LocalizationText.GetLocalizeTextByKey("ChangeTVD");
			this.LabelContentLabel.text = LocalizationText.GetLocalizeTextByKey("ChangeTVDTips");
		}
		else
		{
			this.LabelTitleLabel.text = LocalizationText.GetLocalizeTextByKey("ChangeWeapon");
			this.LabelContentLabel.text = LocalizationText.GetLocalizeTextByKey("ChangeWeaponTips");
		}
		NGUITools.SetActive(base.gameObject, true);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public UILabel LabelTitleLabel;

	public UILabel LabelContentLabel;

	private int weaponType;

	private int weaponId;
}
