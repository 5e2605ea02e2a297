/*
 * Popup showing two weapons' star ratings side by side. The manager sets leftWeapon and
 * rightWeapon, then calls UpdateData, which draws nothing unless both are set.
 */
using UnityEngine;

public class EquipWeaponCompareManager : MonoBehaviour {

	public UserWeapon leftWeapon;
	public UserWeapon rightWeapon;

	public UIWeaponStarController starLeft;
	public UIWeaponStarController starRight;

	public float maxProcessBgWidth = 204;

	
	public void OnClose(){
		Object.Destroy (gameObject);
	}

	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
		
			// Escape closes the popup only once tutorials are over.
			if(GameZomSetting.GetInstance().isTutorialsOver){
		
				OnClose();
				
			}
			
		}
	}
	
	public void UpdateData(){
		if (leftWeapon != null && rightWeapon != null) {
			starLeft.setStar (leftWeapon.maxLevel,leftWeapon.level);
			starRight.setStar (rightWeapon.maxLevel,rightWeapon.level);
		}
	}

}
