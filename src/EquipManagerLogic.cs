/*
 * Drives the equipment screen. The focused slot, named in lastForceSlotName, decides which list
 * fills a table of cell objects stacked under this object, and those cells call back into the
 * On... handlers to buy or equip. SetForceSlot handles every change of focus: for a locked slot it
 * opens an unlock dialog, and otherwise it rebuilds the table from weapons, consumables, grenades,
 * bullet proofs or gloves. Equip and buy handlers write to the GameZomSetting singleton, and
 * UpdateDataInTable then makes every cell redraw and refreshes the top bar and the item and
 * grenade counters. Popups are instantiated under CameraObject and get this object back, so they
 * can send refresh messages to it.
 */
using UnityEngine;
using System.Collections;

public class EquipManagerLogic : MonoBehaviour {
	public Transform CameraObject;
	public Transform buyConfirmObject;
	public Transform itemBuyConfirm;
	public Transform unlockItemSlotConfirm;
	public Transform characterBuyConfirm;
	
	/// <summary>
	/// Start passes this object's name to SetForceSlot, so the name must be one of the slot names
	/// SetForceSlot recognises, such as mainWeaponSlot or item1Slot.
	/// </summary>
	public GameObject defaultForceGameObject;

	public GameObject weaponCell;
	public GameObject itemCell;
	public GameObject characterCell;
	
	/// <summary>
	/// Indexed by item slot number minus one. SetForceSlot redirects focus by reading the names of
	/// these objects, so each must be named itemNSlot with a single digit N.
	/// </summary>
	public GameObject [] itemSlots;
	
	/// <summary>
	/// Item slots are parsed as "item", one digit, then "Slot": item3Slot gives Substring(4,1) "3",
	/// so index 2. Weapon cells and currentForceItemSlotShopItem read this field to decide what to
	/// show.
	/// </summary>
	public string lastForceSlotName;
	
	public GameObject topBar;
	public GameObject compareGameObject;
	
	public GameObject luckOfMoneyGameObject;
	public GameObject failRecommendGameObject;
	
	public EuiqpItemNumController greneradeNumController;
	/// <summary>
	/// Parallel to playerConfiguration.itemSlots: entry i shows the count for item slot i, so it
	/// needs at least as many entries as there are slots.
	/// </summary>
	public EuiqpItemNumController [] itemsNumController;
	
	public GameObject secondWeaponSlot;
	
	/// <summary>
	/// The table is filled from these lists, which Start builds once.
	/// </summary>
	WeaponConfiguration.ShopItem [] bulletProofList;
	WeaponConfiguration.ShopItem [] grenadeList;
	WeaponConfiguration.ShopItem [] gloveList;

	GameObject forceGameObject;
	
	WeaponConfiguration.ShopItem [] itemList;
	
	void Start(){
	
		// One ArrayList is reused for every list; the Clear before each fill keeps entries from
		// the previous list out of the next array.
		System.Collections.ArrayList shopItems = new System.Collections.ArrayList ();  
		
		shopItems.AddRange (GameZomSetting.GetInstance ().weaponConfiguration.bulletProofs);
		bulletProofList = (WeaponConfiguration.ShopItem [])shopItems.ToArray (typeof(WeaponConfiguration.ShopItem));  

		
		shopItems.Clear ();
		shopItems.AddRange (GameZomSetting.GetInstance ().weaponConfiguration.gloves);
		gloveList = (WeaponConfiguration.ShopItem [])shopItems.ToArray (typeof(WeaponConfiguration.ShopItem));

	
		shopItems.Clear ();
		// Grenade cells appear top to bottom in this order: normal, high, burn.
		shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.normalGrenade);
		shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.highGrenade);
		shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.burnGrenade);
		grenadeList = (WeaponConfiguration.ShopItem [])shopItems.ToArray (typeof(WeaponConfiguration.ShopItem));
	
		
		shopItems.Clear ();
		shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.healthRecover);
		shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.timeFreeze);
		shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.headLargen);
		shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.zombieAttractTarget);
		itemList = (WeaponConfiguration.ShopItem [])shopItems.ToArray (typeof(WeaponConfiguration.ShopItem));

		
		shopItems.Clear ();

	
	
		
		// Must run after the lists above are built, because SetForceSlot fills the table from
		// them.
		SetForceSlot(defaultForceGameObject,defaultForceGameObject.name);

		resetWeaponSlotSprite ();
		
		updateItemSprites ();
		updateCharacterSprites ();

		updateGrenadeSprites ();
	
		// Back from a failed mission: the popup recommends what LevelController was handed.
		WeaponConfiguration.FailRecommendItem recommendItem = LevelController.GetInstance ().transmitObject as WeaponConfiguration.FailRecommendItem;
		if (recommendItem != null) {
			// Cleared before the popup opens so the same recommendation is not shown again the
			// next time this scene starts.
			LevelController.GetInstance ().transmitObject = null;
			GameObject popup = Instantiate (failRecommendGameObject);
			popup.transform.parent = CameraObject;
			popup.GetComponent<FailRecommendViewController> ().recommendItem = recommendItem;
			// The popup sends updateData, ShowLuckOfMoney and tryEquipAutomatic back to this
			// object by SendMessage.
			popup.GetComponent<FailRecommendViewController> ().updateGameObject = gameObject;
			popup.GetComponent<FailRecommendViewController> ().updateData ();
		}
	}
	
	
	void resetWeaponSlotSprite(){
		UserWeapon mainWeapon = GameZomSetting.GetInstance ().mainWeapon;
		UserWeapon secondWeapon = GameZomSetting.GetInstance ().secondWeapon;
	}
	
	void Update () {
	
  
	
	}
	
	// The cells of the table, children of this object.
	System.Collections.Generic.List<GameObject> cells = new System.Collections.Generic.List<GameObject> ();
	/// <summary>
	/// Vertical spacing, in local units, between consecutive cells placed by addCell.
	/// </summary>
	const float cellHeight = 100;

	/// <summary>
	/// Destroys every cell and empties the list, so the next addCell starts again at y 0.
	/// </summary>
	void clearTable(){
		foreach (GameObject cell in cells) {
			Destroy (cell);
		}
		cells.Clear ();
	}

	/// <summary>
	/// Instantiates prefab as a child named name and stacks it below the existing cells. With two
	/// cells already present, the new one sits at y -200. The position is computed before the Add,
	/// so the count equals the new cell's index.
	/// </summary>
	GameObject addCell(GameObject prefab, string name){
		GameObject cell = Instantiate (prefab);
		cell.name = name;
		cell.transform.parent = transform;
		cell.transform.localScale = new Vector3 (1, 1, 1);
		cell.transform.localPosition = new Vector3 (0, -cells.Count * cellHeight, 0);
		cells.Add (cell);
		return cell;
	}

	/// <summary>
	/// equipAction is what the cell's equip button runs: OnEquipItem for consumables,
	/// OnEquipGrenade for grenades.
	/// </summary>
	void addItemCell(WeaponConfiguration.ShopItem item, System.Action<WeaponConfiguration.ShopItem> equipAction){
		EquipTableItemCell cell = addCell (itemCell, item.id).GetComponent<EquipTableItemCell> ();
		cell.item = item;
		cell.manager = this;
		cell.equipAction = equipAction;
		cell.updateData ();
	}

	/// <summary>
	/// Bullet proofs and gloves use these cells, which get no equip action.
	/// </summary>
	void addCharacterCell(WeaponConfiguration.ShopItem item){
		EquipTableCharacterCell cell = addCell (characterCell, item.id).GetComponent<EquipTableCharacterCell> ();
		cell.item = item;
		cell.manager = this;
		cell.updateData ();
	}
	
	/// <summary>
	/// Returns the ShopItem equipped in the focused item slot or in the grenade slot, found by
	/// matching its id against the configured items. Returns null for any other focus, or when the
	/// slot holds none of those ids. Item cells compare the result by reference with their own
	/// item.
	/// </summary>
	public WeaponConfiguration.ShopItem currentForceItemSlotShopItem (){
		WeaponConfiguration.ShopItem shopItem = null;
		
		//Use item
		if (lastForceSlotName.StartsWith ("item")) {
			// item2Slot gives Substring(4,1) "2", so index 1.
			int index = int.Parse (lastForceSlotName.Substring (4, 1))-1;
		
		
			PlayerConfiguration.EquipSlot slot = GameZomSetting.GetInstance ().playerConfiguration.itemSlots [index];
		
			if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.headLargen.id) {
				shopItem = GameZomSetting.GetInstance ().weaponConfiguration.headLargen;
			}
			if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.healthRecover.id) {
				shopItem = GameZomSetting.GetInstance ().weaponConfiguration.healthRecover;
			}
			if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.timeFreeze.id) {
				shopItem = GameZomSetting.GetInstance ().weaponConfiguration.timeFreeze;
			}
			if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.zombieAttractTarget.id) {
				shopItem = GameZomSetting.GetInstance ().weaponConfiguration.zombieAttractTarget;
			}
		}
		
		//Grenade
		if (lastForceSlotName == "grenadeSlot") {
			PlayerConfiguration.EquipSlot slot = GameZomSetting.GetInstance ().playerConfiguration.grenade;
			
			if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.normalGrenade.id) {
				shopItem = GameZomSetting.GetInstance ().weaponConfiguration.normalGrenade;
			}
			else if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.highGrenade.id) {
				shopItem = GameZomSetting.GetInstance ().weaponConfiguration.highGrenade;
			}
			
			else if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.burnGrenade.id) {
				shopItem = GameZomSetting.GetInstance ().weaponConfiguration.burnGrenade;
			}
		}
		Debug.Log ("lastForceSlotName:"+lastForceSlotName);
		return shopItem;
	}
	
	public void OnBack(){
		LevelController.GetInstance ().backLastLevel();
	}
	
	/// <summary>
	/// Opens the character purchase popup and refreshes the top bar and table at once; the popup
	/// gets this object through updateGameObject.
	/// </summary>
	public void OnBuyCharacter(WeaponConfiguration.ShopItem item){
		Debug.Log("OnBuyCharacter");
		Transform tran = Transform.Instantiate (characterBuyConfirm, new Vector3 (0, 0, 0), Quaternion.identity )as Transform;
		tran.parent = CameraObject;
	
		tran.localScale = new Vector3 (1,1,1);
		tran.localPosition = new Vector3 (0,0,-5);
		
		tran.gameObject.GetComponent<ShopCharacterBuyConfirm> ().item=item;
		tran.gameObject.GetComponent<ShopCharacterBuyConfirm> ().updateGameObject = gameObject;
		
		tran.gameObject.GetComponent<ShopCharacterBuyConfirm> ().updateData();
		
		topBar.SendMessage ("updateUserInfo");

		UpdateDataInTable ();
	}
	
	/// <summary>
	/// Opens the item purchase popup, named with a _C suffix, and refreshes the table at once.
	/// </summary>
	public void OnBuyItems(WeaponConfiguration.ShopItem item){
		Debug.Log("OnBuyItems");
		Transform tran = Transform.Instantiate (itemBuyConfirm, new Vector3 (0, 0, 0), Quaternion.identity )as Transform;
		tran.gameObject.name = itemBuyConfirm.gameObject.name +"_C";
		tran.parent = CameraObject;
		
		tran.localScale = new Vector3 (1,1,1);
		tran.localPosition = new Vector3 (0,0,-5);
		
		tran.gameObject.GetComponent<ShopItemBuyConfirm> ().item=item;
		tran.gameObject.GetComponent<ShopItemBuyConfirm> ().updateGameObject = gameObject;
		
		tran.gameObject.GetComponent<ShopItemBuyConfirm> ().updateData();

		UpdateDataInTable ();
	}

	/// <summary>
	/// Equips through GameZomSetting, then refreshes the character display, the top bar and every
	/// cell.
	/// </summary>
	public void OnEquipCharacter(WeaponConfiguration.ShopItem item){
		GameZomSetting.GetInstance ().equipCharacter (item);
		
		updateCharacterSprites ();
		
		topBar.SendMessage ("updateUserInfo");

		UpdateDataInTable ();
	}
	
	public void OnEquipGrenade(WeaponConfiguration.ShopItem item){
		GameZomSetting.GetInstance ().equipGrenade (item);
		
		updateGrenadeSprites ();

		UpdateDataInTable ();
	}
	
	/// <summary>
	/// Equips into the focused item slot. If focus is on any slot that is not an item slot, it logs
	/// an error and changes nothing.
	/// </summary>
	public void OnEquipItem(WeaponConfiguration.ShopItem item){
	
		if (!lastForceSlotName.StartsWith ("item")) {
			Debug.LogError("force slot check eror");
			return;
		}
		Debug.Log ("lastForceSlotName:"+lastForceSlotName);
		int index = int.Parse (lastForceSlotName.Substring (4, 1))-1;
		Debug.Log ("OnEquipItem:"+index);
		GameZomSetting.GetInstance ().equipItem (item,index);

		UpdateDataInTable ();
	}
	
	/// <summary>
	/// Assigns to whichever weapon slot has focus. With any other focus nothing is assigned, but
	/// the table still refreshes.
	/// </summary>
	public void OnEquipWeapon(UserWeapon weapon){
		if (lastForceSlotName == "mainWeaponSlot") {
			GameZomSetting.GetInstance ().mainWeapon = weapon;
		} else if (lastForceSlotName == "secondWeaponSlot") {
			GameZomSetting.GetInstance ().secondWeapon = weapon;
		}
		
		resetWeaponSlotSprite ();

		UpdateDataInTable ();
	}
	
	/// <summary>
	/// Leaves "bank" in transmitObject and loads the shop scene asynchronously while the top bar
	/// shows loading.
	/// </summary>
	public void OnPushToBankLuckOfMoney(){
		LevelController.GetInstance ().transmitObject = "bank";
		LevelController.GetInstance ().loadLevelAsync ("shop");
		topBar.GetComponent<TopBarLogic> ().showLoading ();
	}
	
	/// <summary>
	/// Same as above, but with "bank_cash" and a synchronous loadLevel.
	/// </summary>
	public void OnPushToBankLuckOfMoneyCash(){
		LevelController.GetInstance ().transmitObject = "bank_cash";
		LevelController.GetInstance ().loadLevel ("shop");
		topBar.GetComponent<TopBarLogic> ().showLoading ();
	}
	
	public void OnShowDetialWeapon(){
		LevelController.GetInstance ().loadLevel ("WeaponDetial");
	}
	
	/// <summary>
	/// Moves focus to slotName and does nothing if that slot already has focus. A locked second
	/// weapon slot or a locked item slot opens the unlock dialog instead, and focus stays where it
	/// was. rebuildList records whether the slot's list should be rebuilt.
	/// </summary>
	public void SetForceSlot(GameObject slotObject,string slotName){
		// A repeat call for the focused slot does nothing. While a locked slot's dialog is open,
		// focus stays on the old slot, so the later call from updateUnlockItemSlotForce gets past
		// this check.
		if (lastForceSlotName != slotName) {
			bool rebuildList = true;
		
			//Main weapon group
			if (slotName == "mainWeaponSlot" || slotName == "secondWeaponSlot") {
				if (lastForceSlotName == "mainWeaponSlot" || lastForceSlotName == "secondWeaponSlot") {
					rebuildList = false;
				}
			}
			if ((slotName == "mainWeaponSlot" || slotName == "secondWeaponSlot") && !(lastForceSlotName == "mainWeaponSlot" || lastForceSlotName == "secondWeaponSlot")) {
				rebuildList = true;
			}
			
			if (slotName == "mainWeaponSlot" || slotName == "secondWeaponSlot") {
			
				// Locked second weapon slot: opens the unlock dialog with index -1, which
				// updateUnlockItemSlotForce maps back to secondWeaponSlot.
				if (GameZomSetting.GetInstance ().playerConfiguration.rightWeapon.unlockState <= 0 && slotName == "secondWeaponSlot") {
				
					Transform tran = Transform.Instantiate (unlockItemSlotConfirm, new Vector3 (0, 0, 0), Quaternion.identity )as Transform;
					tran.parent = CameraObject;
	
					tran.localScale = new Vector3 (1,1,1);
					tran.localPosition = new Vector3 (0,0,-5);
		
					tran.gameObject.GetComponent<UnlockItemConfirm> ().slot=GameZomSetting.GetInstance ().playerConfiguration.rightWeapon;
					
					tran.gameObject.GetComponent<UnlockItemConfirm> ().index = -1;
					tran.gameObject.GetComponent<UnlockItemConfirm> ().updateObject = base.gameObject;
		
					tran.gameObject.GetComponent<UnlockItemConfirm> ().updateData();
					rebuildList = false;
				} else {


					// Focus is stored before UpdateDataInTable, so weapon cells read the new slot
					// name when they redraw their buttons.
					lastForceSlotName = slotName;
					UpdateDataInTable ();
				}
			}

			
			Debug.Log ("SetForceSlotName:" + slotName + " " + lastForceSlotName);
			if (slotName == "mainWeaponSlot" || slotName == "secondWeaponSlot") {
				if (rebuildList) {
					clearTable ();
		
					// Adds one weapon cell per entry of GameZomSetting.weapons, named by weapon
					// id.
					foreach (UserWeapon weapon in GameZomSetting.GetInstance ().weapons) {
						EquipTableWeaponCell cell = addCell (weaponCell, weapon.id).GetComponent<EquipTableWeaponCell> ();
						cell.weapon = weapon;
						cell.manager = this;
						cell.updateData ();
					}
		
				}
			}
			
			
			if (slotName.StartsWith ("item")) {
				int index = int.Parse(slotName.Substring(4,1))-1;
				Debug.Log("OnForce:"+index);
				
				PlayerConfiguration.EquipSlot slot = GameZomSetting.GetInstance().playerConfiguration.itemSlots[index];
				// Locked item slot. If the slot before it is also locked, focus is redirected to
				// the lowest locked slot after the last unlocked one, so slots unlock in order.
				// Example: item1Slot unlocked, item2Slot and item3Slot locked, item3Slot
				// requested. The index goes from 2 to 1, the loop stops at 0, and item2Slot is
				// requested instead, which then opens its own dialog. If every slot is locked, the
				// loop ends at -1 and item1Slot is chosen.
				if(slot.unlockState <= 0){
					
					if(index!=0 && GameZomSetting.GetInstance ().playerConfiguration.itemSlots[index-1].unlockState <= 0){
						index --;
						
						while(index>=0 && GameZomSetting.GetInstance ().playerConfiguration.itemSlots[index].unlockState <= 0){
							index--;					
						}
						SetForceSlot(itemSlots[index+1],itemSlots[index+1].name);		
						
						return;	
					}
					
					Debug.Log("Push confirm");
				
					Transform tran = Transform.Instantiate (unlockItemSlotConfirm, new Vector3 (0, 0, 0), Quaternion.identity )as Transform;
					tran.parent = CameraObject;
	
					tran.localScale = new Vector3 (1,1,1);
					tran.localPosition = new Vector3 (0,0,-5);
		
					tran.gameObject.GetComponent<UnlockItemConfirm> ().slot=slot;
					tran.gameObject.GetComponent<UnlockItemConfirm> ().index = index;
					tran.gameObject.GetComponent<UnlockItemConfirm> ().updateObject = base.gameObject;
		
					tran.gameObject.GetComponent<UnlockItemConfirm> ().updateData();
					// Focus and the table stay as they were while the dialog is open.
					rebuildList = false;
				}
				else{
					rebuildList = true;
					lastForceSlotName = slotName;
				}
				
				if(rebuildList){
					clearTable();
				
					// Every unlocked item slot lists all consumables; OnEquipItem puts the chosen
					// one into the focused slot.
					for(int i=0;i<itemList.Length;i++){
						addItemCell (itemList[i], OnEquipItem);
					}
					
					
					
					
				}
			}
			
			// Grenade, bullet proof and glove slots always rebuild their list when they gain
			// focus.
			if (slotName == "grenadeSlot") {
				
				clearTable ();

				lastForceSlotName = slotName;
				
				for (int i=0; i<grenadeList.Length; i++) {
					addItemCell (grenadeList[i], OnEquipGrenade);
				}
			}
			
			if (slotName == "bulletProofSlot") {
				clearTable ();
				
				for (int i=0; i<bulletProofList.Length; i++) {
					addCharacterCell (bulletProofList[i]);
				}
				
				lastForceSlotName = slotName;
			}
			
			
			if (slotName == "gloveSlot") {
				clearTable ();
				
				for (int i=0; i<gloveList.Length; i++) {
					addCharacterCell (gloveList[i]);
				}
				
				lastForceSlotName = slotName;
			}
			
			if (slotName == "goldenClipSlot") {
				
				
			}

			if (slotName == "goldenBulletSlot") {
				
				
			}

			
			if (rebuildList) {
				
				
				
			}
			
			Debug.Log ("update force:" + lastForceSlotName+" "+slotName+" "+rebuildList);
			if (lastForceSlotName == slotName) {
				if(forceGameObject != null){
					
				}
				if(slotObject != null){
					
					
				}
			}
		}
	}
	/// <summary>
	/// Buy popup for a weapon; it receives this manager through equipManagerLogic.
	/// </summary>
	public void showBuyConfirm(UserWeapon w){
		
		Transform tran = Instantiate (buyConfirmObject);
		
		tran.gameObject.name = buyConfirmObject.gameObject.name +"_C";
		
		tran.parent = CameraObject;
		
		tran.localPosition = new Vector3 (0, 0, -3);
		tran.localScale = new Vector3 (1, 1, 1);
		
		tran.gameObject.GetComponent<BuyConfirmLogic> ().setWeaponInfo (w);
		
		tran.gameObject.GetComponent<BuyConfirmLogic> ().equipManagerLogic = this;
	}
	
	/// <summary>
	/// Compares against the main weapon when the main slot has focus, and against the second weapon
	/// for any other focus.
	/// </summary>
	public void ShowCompare(UserWeapon weapon){
		UserWeapon myWeapon = null;
		if (lastForceSlotName == "mainWeaponSlot") {
			myWeapon = GameZomSetting.GetInstance ().mainWeapon;
		} else {
			myWeapon = GameZomSetting.GetInstance ().secondWeapon;
		}

		
		GameObject popup = Instantiate (compareGameObject);
		popup.transform.parent = CameraObject;
		popup.transform.localScale = new Vector3 (1, 1, 1);
		popup.transform.localPosition = new Vector3 (0, 0, -3);
		
		popup.GetComponent<EquipWeaponCompareManager>().leftWeapon = myWeapon;
		popup.GetComponent<EquipWeaponCompareManager>().rightWeapon = weapon;
		popup.GetComponent<EquipWeaponCompareManager>().UpdateData();
		
	}
	
	
	/// <summary>
	/// FailRecommendViewController calls this by SendMessage when a purchase fails; the popup gets
	/// r, and this object as pushNotificationObject.
	/// </summary>
	public void ShowLuckOfMoney(Resource r){
	
		GameObject popup = Instantiate (luckOfMoneyGameObject);
		popup.transform.parent = CameraObject;
		
		popup.transform.localPosition = new Vector3 (0, 0, -10);
		popup.transform.localScale = new Vector3 (1, 1, 1);
		
		
		
		popup.GetComponent<LuckOfMoneyController>().pushNotificationObject = gameObject;
		
		popup.GetComponent<LuckOfMoneyController>().resource = r;
	
		
		
		popup.GetComponent<LuckOfMoneyController>().updateData();


	}

	/// <summary>
	/// FailRecommendViewController calls this by SendMessage after buying a character. It equips
	/// through tryEquipCharacter and refreshes the character display and top bar without rebuilding
	/// the table.
	/// </summary>
	public void tryEquipAutomatic(WeaponConfiguration.ShopItem item){
		GameZomSetting.GetInstance ().tryEquipCharacter (item);
		
		updateCharacterSprites ();
		
		topBar.SendMessage ("updateUserInfo");
	}
	
	public void updateCharacterSprites(){
	
		// Looks up the equipped bullet proof and glove by the ids in playerConfiguration.
		WeaponConfiguration.BulletProof bulletProof = GameZomSetting.GetInstance ().bulletProofWithId (GameZomSetting.GetInstance ().playerConfiguration.bulletProof.itemId);

		if (bulletProof != null) {
		}

		WeaponConfiguration.Glove glove = GameZomSetting.GetInstance ().gloveWithId (GameZomSetting.GetInstance ().playerConfiguration.glove.itemId);

		if (glove != null) {

		}
		
		if (GameZomSetting.GetInstance ().playerConfiguration.goldenClip.itemId.Length > 0) {

		}
		
		if (GameZomSetting.GetInstance ().playerConfiguration.goldenBullet.itemId.Length > 0) {

		}
		
		
		topBar.SendMessage ("updateUserInfo");
	}
	
	// FailRecommendViewController's refresh.
	public void updateData(){ UpdateDataInTable (); }

	/// <summary>
	/// Refresh run after any equip or purchase: top bar, then each cell through an updateData
	/// message, then item and grenade counters. DontRequireReceiver lets a cell without updateData
	/// pass without error.
	/// </summary>
	public void UpdateDataInTable(){
		topBar.SendMessage ("updateUserInfo");
		foreach (GameObject cell in cells) {
			cell.SendMessage ("updateData", SendMessageOptions.DontRequireReceiver);
		}
		updateItemSprites ();
		updateGrenadeSprites ();
	}
	
	/// <summary>
	/// Shows the pack count for an equipped normal, high or burn grenade. Any other id calls
	/// setNum(-1), which hides the counter.
	/// </summary>
	public void updateGrenadeSprites(){
		
		PlayerConfiguration.EquipSlot slot = GameZomSetting.GetInstance ().playerConfiguration.grenade;
	
		if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.normalGrenade.id) {
			greneradeNumController.setNum(GameZomSetting.GetInstance().getPackItemNum(slot.itemId));
		}
		else if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.highGrenade.id) {
			greneradeNumController.setNum(GameZomSetting.GetInstance().getPackItemNum(slot.itemId));
		}
		else if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.burnGrenade.id) {
			greneradeNumController.setNum(GameZomSetting.GetInstance().getPackItemNum(slot.itemId));
		}
		else{
			greneradeNumController.setNum(-1);
		}
	
		topBar.SendMessage ("updateUserInfo");
	}
	
	/// <summary>
	/// For each item slot, finds the equipped consumable by id and shows its pack count in the
	/// matching counter. When no known item is equipped, setNum(-1) hides the counter. Null slots
	/// are skipped and keep their counter as it was.
	/// </summary>
	public void updateItemSprites(){
		for (int i=0; i<GameZomSetting.GetInstance ().playerConfiguration.itemSlots.Length; i++) {
			PlayerConfiguration.EquipSlot slot = GameZomSetting.GetInstance ().playerConfiguration.itemSlots[i];
		
			if (slot != null) {
				WeaponConfiguration.ShopItem shopItem = null;
				if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.headLargen.id) {
					shopItem = GameZomSetting.GetInstance ().weaponConfiguration.headLargen;
				}
				if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.healthRecover.id) {
					shopItem = GameZomSetting.GetInstance ().weaponConfiguration.healthRecover;
				}
				
				if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.timeFreeze.id) {
					shopItem = GameZomSetting.GetInstance ().weaponConfiguration.timeFreeze;
				}
				if (slot.itemId == GameZomSetting.GetInstance ().weaponConfiguration.zombieAttractTarget.id) {
					shopItem = GameZomSetting.GetInstance ().weaponConfiguration.zombieAttractTarget;
				}
				if (shopItem != null) {
				}
				
				if (slot.unlockState <= 0) {
				} else if (shopItem == null) {
				}
				
				Debug.Log("slot.unlockState:"+slot.unlockState);
				
				//Update num
				if(shopItem == null){
					
					itemsNumController[i].setNum(-1);
				}
				else{
					itemsNumController[i].setNum(GameZomSetting.GetInstance().getPackItemNum(shopItem.id));
				}
				
			}
		}
		
		topBar.SendMessage ("updateUserInfo");
	
	}
	
	/// <summary>
	/// Runs after an unlock dialog. Index 2 refocuses "item3Slot", re-running the lock check. A
	/// negative index goes to the second weapon slot.
	/// </summary>
	public void updateUnlockItemSlotForce(int index){
		if (index >= 0) {
			SetForceSlot(itemSlots[index],"item"+(index+1)+"Slot");
		} else {
			resetWeaponSlotSprite();
			
			SetForceSlot(secondWeaponSlot,"secondWeaponSlot");
		}
	}
}
