using UnityEngine;

public class FailRecommendViewController : MonoBehaviour {

	public GameObject num;

	public WeaponConfiguration.FailRecommendItem fItem;

	public GameObject updateGameObject;
	
	public void OnClose(){
		
		Destroy (gameObject);
		
	}
	
	
	
	/// <summary>
	/// Items are bought five at a time. On failure, the shortage dialog gets five times the unit
	/// price. Characters are bought singly and equipped automatically on success.
	/// </summary>
	public void OnConfirm(){
		if (fItem.isItem) {
			if( !GameZomSetting.GetInstance().buyItems(fItem.item,5)){
				
				// The receiver must have a method with this exact name. The default SendMessage
				// option logs an error when none is found.
				updateGameObject.SendMessage("ShowLuckOfMoney",fItem.item.resource*5);
			}
			
			if(updateGameObject != null){
				updateGameObject.SendMessage("updateData",SendMessageOptions.DontRequireReceiver);
			}

			Destroy (gameObject);
		} else {
			if (!GameZomSetting.GetInstance ().buyCharacter (fItem.item)) {

				updateGameObject.SendMessage ("ShowLuckOfMoney", fItem.item.resource);
			} else {
				updateGameObject.SendMessage ("tryEquipAutomatic", fItem.item);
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
	
	/// <summary>
	/// The count is shown only for items, since only items are bought in packs.
	/// </summary>
	public void updateData(){
		
		if (fItem != null) {
			
			if(fItem.isItem){
				num.SetActive(true);
			}
			else{
				num.SetActive(false);
			}
		}
	}
}
