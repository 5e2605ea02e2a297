/*
 * Table cell for one consumable or grenade. Buying goes to the manager's OnBuyItems, and equipping
 * runs whatever equipAction the manager assigned. updateData checks whether this item is the one
 * in the focused slot.
 */
using UnityEngine;

public class EquipTableItemCell : MonoBehaviour {
	public WeaponConfiguration.ShopItem item;
	
	public EquipManagerLogic manager;
	
	public GameObject equipBtnObject;
	
    public System.Action<WeaponConfiguration.ShopItem> equipAction;

	public void OnBuy(){
		manager.OnBuyItems (item);
	}
	
	public void OnEquip(){
		if(equipAction != null){
			equipAction(item);
		}
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void updateData(){
		
		if (item != null) {
			
			if(manager.currentForceItemSlotShopItem() == item){
			}
		}
	}
}
