/*
 * Table cell for one weapon. updateData chooses equip or buy from the weapon's level and shows the
 * compare and equip buttons according to which weapon slot has focus. The button handlers call
 * back into the manager or open the weapon scene.
 */
using UnityEngine;

public class EquipTableWeaponCell : MonoBehaviour {
	public EquipManagerLogic manager;
	
	public GameObject rightBtn;
	
	
	public UserWeapon weapon;
	
	public GameObject compareBtn;

	public UIWeaponStarController weaponStarController;
	public GameObject lockItem;

	public UICalcExpression bg;
	public UICalcExpression left;
	public UICalcExpression right;
	
	public GameObject glossObject;

  	void Start () {
	}
	

	void Update () {
	}
	
	/// <summary>
	/// Set in updateData: true once weapon.level is above zero, so owned weapons equip and level-0
	/// weapons open the buy confirm.
	/// </summary>
	bool isEquipBtn;
	public void OnEquipOrBuy(){
		if (isEquipBtn) {
			manager.OnEquipWeapon(weapon);
		} else {
			manager.showBuyConfirm(weapon);
		}
	}
	
	public void OnIntoWeaponView(){
		LevelController.GetInstance ().transmitObject = weapon;
		LevelController.GetInstance ().loadLevel ("weapon");
		
	}
	

	
	public void OnShowCompare(){
		manager.ShowCompare (weapon);
	}
	
	public void OnShowDetial(){
		
	}

	
	public void updateData () {
		
		if (weapon != null) {
			isEquipBtn = weapon.level > 0;
			
			if(manager != null){
			
				if(manager.lastForceSlotName== "mainWeaponSlot"){
			
					// Compare is hidden when the focused slot is empty or already holds this
					// weapon, since there is nothing else to compare with.
					if(GameZomSetting.GetInstance().mainWeapon == null || GameZomSetting.GetInstance().mainWeapon == weapon){
				
						compareBtn.SetActive(false);
					}
					else{
					
						compareBtn.SetActive(true);
					}
				}
				
				if(manager.lastForceSlotName== "secondWeaponSlot"){
			
					if(GameZomSetting.GetInstance().secondWeapon == null || GameZomSetting.GetInstance().secondWeapon == weapon){
				
						compareBtn.SetActive(false);
						rightBtn.SetActive(false);
					}
					else{
					
						compareBtn.SetActive(true);
					}
				}
				
				
				// This block sets rightBtn last, so it ends up hidden only for the weapon already
				// in the focused slot, whatever the blocks above did.
				if(manager.lastForceSlotName== "mainWeaponSlot" && GameZomSetting.GetInstance().mainWeapon == weapon){
				
					rightBtn.SetActive(false);
					
				}
				else if(manager.lastForceSlotName== "secondWeaponSlot" && GameZomSetting.GetInstance().secondWeapon == weapon){
				
					rightBtn.SetActive(false);
					
				}
				else{
				
					rightBtn.SetActive(true);
					
					
				}
				
			}

		}
	}

}
