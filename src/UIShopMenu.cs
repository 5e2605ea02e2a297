/*
 * Shop category menu. Each button opens the weapon view for one category. On entering
 * ShopMenuState, CheckGameHelper advances the tutorial based on the previous state. It highlights
 * a button and sets UITopMenu.LockLevel.
 */
using UnityEngine;

public class UIShopMenu : MonoBehaviour {
   
   public GameObject RifleButtonGameObject;
   public GameObject TvGButtonGameObject;
   bool packageHelp = false;
   void Awake ()
   {
      MenuUIManager.Instance.ExitState += ExitState;
      MenuUIManager.Instance.EnterFourParmState += new System.Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1);
   }
	
   /// <summary>
   /// During the SHOT_STATE tutorial, returning from the weapon view points at the back button with
   /// lock level 1. Any other entry points at the rifle button with lock level 2. Otherwise the
   /// shopEquip flag triggers the go-to-TVG step once.
   /// </summary>
   private void CheckGameHelper(MenuUIManager.UIState fromState)
   {
     
      
      if (GameHelperManager.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
      {
         if (fromState==MenuUIManager.UIState.ShopShowWeaponState)
         {
            GameHelperManager.Instance.AddPanel(UITopMenu.Instance.BackBtn, 14);
            GameHelperManager.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_RETURN_2_STATE);
				UITopMenu.Instance.LockLevel=1;
         }
         else
         {
            GameHelperManager.Instance.AddPanel(RifleButtonGameObject, 14);
            GameHelperManager.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.SHOT_STATE_SELECT_TYPE_STATE);
				UITopMenu.Instance.LockLevel=2;
         }
      }
      else if (PlayerDataManager.shopEquip)
      {
         // Cleared before showing the step, so later visits don't repeat it.
         PlayerDataManager.shopEquip=false;
			UITopMenu.Instance.LockLevel=2;
         GameHelperManager.Instance.AddPanel(TvGButtonGameObject, 14);
         GameHelperManager.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_GO_TVG_STATE);
      }
	   
      
		
      // While the THERMAL_STATE helper state is set, the TVG button is hidden. This runs after the
      // branches above.
      if (GameHelperManager.Instance.GetHelperState(GameHelperManager.HelpState.THERMAL_STATE))
      {
         NGUITools.SetActive(TvGButtonGameObject, false);
      }
   }
	public void ClickWeaponClassA()
	{
		MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState,MenuUIManager.UIState.MainMenuState,0);
	}
	
	public void ClickWeaponClassB()
	{
		// The second argument here is a weapon type as an int, while class A passes a UI state
		// instead.
		MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState,(int)WeaponData.WeaponType.AssaultRifles_Special,0);
	}
	
	public void ClickWeaponClassC()
	{
		MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState,(int)WeaponData.WeaponType.Rifle,0);
	}
	
	public void ClickWeaponClassD()
	{
		MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState,(int)WeaponData.WeaponType.Rifle_Special,0);
	}
	
	public void ClickWeaponClassE()
	{
		MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState,(int)WeaponData.WeaponType.Shotgun,0);
	}
	
	public void ClickWeaponClassF()
	{
		MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState,(int)WeaponData.WeaponType.TVG,0);
      // If the tutorial was waiting at the go-to-TVG step, this click ends it. It unlocks the
      // menu, removes the highlight and hides the helper dialog and hand.
      if (GameHelperManager.Instance.IsHelpIndexState(GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_GO_TVG_STATE))
      {
         UITopMenu.Instance.LockLevel = 0;
         GameHelperManager.Instance.RemovePanel(TvGButtonGameObject, 10);
         GameHelperManager.Instance.SetDialogEnable(false);
         GameHelperManager.Instance.SetHandEnable(false);
      }
	}
	
	public void ClickWeaponClassG()
	{
		MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState,(int)WeaponData.WeaponType.ORV,0);
	}
   



   /// <summary>
   /// Only reacts to entering ShopMenuState. oldState tells CheckGameHelper where the player came
   /// from.
   /// </summary>
   void EnterState1(MenuUIManager.UIState newState, MenuUIManager.UIState oldState, object firstParam, object secondParam)
	{
      if (newState == MenuUIManager.UIState.ShopMenuState)
		{
			UITopMenu.Instance.SetEnableOptions(false);
         CheckGameHelper(oldState);
		}
	}
	
    /// <summary>
    /// Empty, but subscribed in Awake and removed in OnDestroy.
    /// </summary>
    void ExitState(MenuUIManager.UIState state, int param)
	{

	}
	
	void OnDestroy()
   {
      // Skipped when MenuUIManager no longer has an instance. Removing a new delegate still works,
      // since C# delegates compare by target and method.
      if (MenuUIManager.HasInstance)
      {
         MenuUIManager.Instance.ExitState -= ExitState;
         MenuUIManager.Instance.EnterFourParmState -= new System.Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1);
      }
   }
}
