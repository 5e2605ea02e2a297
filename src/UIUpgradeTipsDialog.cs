/*
 * Two-button prompt whose buttons both pop the top dialog through UITopMenu; ClickoK then leaves
 * the level for the weapon upgrade shop, and CloseDialog destroys this prompt object.
 */
using UnityEngine;

public class UIUpgradeTipsDialog : MonoBehaviour {

	public UIUpgradeTipsDialog()
	{
	}


	public void ClickNo()
	{
		SingletonUnity<UITopMenu>.Instance.CloseDialog();
	}

	public void ClickoK()
	{
		SingletonUnity<UITopMenu>.Instance.CloseDialog();
		SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein(MenuUIManager.UIState.ShopWeaponUpgradeState);
	}

	public void CloseDialog()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

}
