/*
 * Popup offering the item recommended after a failed mission. Confirm tries to buy it and shows
 * the luck-of-money popup if the purchase fails. It then tells updateGameObject to refresh and
 * closes itself.
 */
using UnityEngine;

public class FailRecommendViewController : MonoBehaviour {

	public GameObject numObject;

	public WeaponConfiguration.FailRecommendItem recommendItem;

	public GameObject updateGameObject;
	
	public void OnClose(){
		
		Destroy (gameObject);
		
	}
	
	
	
	public void OnConfirm(){
		// Consumables are bought five at a time, so the shortfall popup gets five times the item's
		// resource.
		if (recommendItem.isItem) {
			if( !GameZomSetting.GetInstance().buyItems(recommendItem.item,5)){
				
				updateGameObject.SendMessage("ShowLuckOfMoney",recommendItem.item.resource*5);
			}
			
			if(updateGameObject != null){
				updateGameObject.SendMessage("updateData",SendMessageOptions.DontRequireReceiver);
			}

			Destroy (gameObject);
		} else {
			if (!GameZomSetting.GetInstance ().buyCharacter (recommendItem.item)) {

				updateGameObject.SendMessage ("ShowLuckOfMoney", recommendItem.item.resource);
			} else {
				// A character bought here is equipped at once through the manager's
				// tryEquipAutomatic.
				updateGameObject.SendMessage ("tryEquipAutomatic", recommendItem.item);
			}
			updateGameObject.SendMessage ("updateData",SendMessageOptions.DontRequireReceiver);

			Destroy (gameObject);
		}
	}
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void updateData(){
		
		if (recommendItem != null) {
			
			// The count object is shown only for consumables, which are bought five at a time.
			if(recommendItem.isItem){
				numObject.SetActive(true);
			}
			else{
				numObject.SetActive(false);
			}
		}
	}
}
