/*
 * Runs a three-tab shop screen. Start copies shop items and payment options from GameZomSetting's
 * weapon configuration into three arrays. updateTable then rebuilds the list of cells, which are
 * children of this object, for whichever tab currentForce names. The tab handlers rebuild only
 * when the tab actually changes. The buy handlers open a confirmation prefab under the camera and
 * hand it the chosen item or payment, plus this game object to report back to. Start also
 * publishes the instance through a static accessor, which OnDestroy clears.
 */
using UnityEngine;
using System.Collections;

public class ShopManagerLogic : MonoBehaviour
{
		/// <summary>
		/// Refreshed after payments and equips, once by a direct call and otherwise through
		/// SendMessage by method name.
		/// </summary>
		public TopBarLogic topBar;
		/// <summary>
		/// Prefabs for the three tabs' cells; each must carry a ShopTableCell component, which
		/// addCell fetches and fills.
		/// </summary>
		public Transform characterCell;
		public Transform itemCell;
		public Transform bankCell;

		/// <summary>
		/// Chooses which of the three arrays updateTable shows; the member names are matched as
		/// they stand.
		/// </summary>
		public enum Force
		{
				CHARACTOR,
				ITEMS,
				BAMK
		}
		
		public Force currentForce = Force.CHARACTOR;

		public Transform shopCharacterBuyConfirm;
		public Transform shopItemBuyConfirm;
		public Transform shopBankBuyConfirm;

		/// <summary>
		/// Parent for confirmation dialogs (local z -15) and the luck-of-money popup (local z -13).
		/// </summary>
		public Transform camera;

		public void OnBank ()
		{
				if (currentForce != Force.BAMK) {
						currentForce = Force.BAMK;
						updateTable ();
				}
		}

		public GameObject luckOfMoneyGameObject;

		public GameObject firstPurchaseBonusObject;
		
		public void OnBuyBank (WeaponConfiguration.Payment payment)
		{
				// Instantiate places the copy at the world origin, and assigning parent keeps that
				// world placement, so the local scale and position are set explicitly afterwards.
				Transform confirm = (Transform)Instantiate (shopBankBuyConfirm, new Vector3 (0, 0, 0), Quaternion.identity);
				confirm.parent = camera;
				confirm.localScale = new Vector3 (1, 1, 1);
				confirm.localPosition = new Vector3 (0, 0, -15);
				// The payment is given before updateData so the dialog refreshes from it;
				// updateGameObject tells the dialog which object to notify.
				confirm.gameObject.GetComponent <ShopBankBuyConfirm> ().payment = payment;
				confirm.gameObject.GetComponent <ShopBankBuyConfirm> ().updateData ();
				confirm.gameObject.GetComponent <ShopBankBuyConfirm> ().updateGameObject = gameObject;
		}
		
		public void OnBuyCharacter (WeaponConfiguration.ShopItem item)
		{
				Debug.Log ("OnBuyCharacter");
				Transform confirm = (Transform)Instantiate (shopCharacterBuyConfirm, new Vector3 (0, 0, 0), Quaternion.identity);
				confirm.parent = camera;
				confirm.localScale = new Vector3 (1, 1, 1);
				confirm.localPosition = new Vector3 (0, 0, -15);
				confirm.gameObject.GetComponent <ShopCharacterBuyConfirm> ().item = item;
				confirm.gameObject.GetComponent <ShopCharacterBuyConfirm> ().updateData ();
				confirm.gameObject.GetComponent <ShopCharacterBuyConfirm> ().updateGameObject = gameObject;
		}
		
		public void OnBuyItems (WeaponConfiguration.ShopItem item)
		{
				Debug.Log ("OnBuyItems");
				Transform confirm = (Transform)Instantiate (shopItemBuyConfirm, new Vector3 (0, 0, 0), Quaternion.identity);
				confirm.parent = camera;
				confirm.localScale = new Vector3 (1, 1, 1);
				confirm.localPosition = new Vector3 (0, 0, -15);
				confirm.gameObject.GetComponent <ShopItemBuyConfirm> ().item = item;
				confirm.gameObject.GetComponent <ShopItemBuyConfirm> ().updateGameObject = gameObject;
				confirm.gameObject.GetComponent <ShopItemBuyConfirm> ().updateData ();
		}

		/// <summary>
		/// A string passed through LevelController can preselect the bank tab. Any value starting
		/// with "bank" switches currentForce, and "bank_cash" also raises needToJumpCash. The value
		/// is nulled afterwards so a later load does not reapply it. A non-string value would make
		/// the cast throw.
		/// </summary>
		private void OnLevelWasLoaded ()
		{
				object o = LevelController.GetInstance ().transmitObject;
				if (o != null) {
						string transmit = (string)o;
						if (transmit.StartsWith ("bank")) {
								currentForce = Force.BAMK;
						}
						if (transmit == "bank_cash") {
								needToJumpCash = true;
								Debug.Log ("BANK_CASH");			
						}					
						LevelController.GetInstance ().transmitObject = null;
				}
		}
		
		public void OnCharacter ()
		{
				if (currentForce != Force.CHARACTOR) {
						currentForce = Force.CHARACTOR;
						updateTable ();
				}
		}

		/// <summary>
		/// Items tab contents, built once in Start from seven fixed configuration entries.
		/// </summary>
		private WeaponConfiguration.ShopItem [] itemList;
		
		public void OnItems ()
		{
				if (currentForce != Force.ITEMS) {
						currentForce = Force.ITEMS;
						updateTable ();
				}
		}

		/// <summary>
		/// Raised by OnLevelWasLoaded for "bank_cash" and by OnPushToBankLuckOfMoneyCash.
		/// </summary>
		private bool needToJumpCash=false;
		public void OnPaySuccess ()
		{
				topBar.updateUserInfo ();
		}

		/// <summary>
		/// Both push entry points switch to the bank tab. The Cash variant raises needToJumpCash
		/// first, and OnBank does no rebuild if the bank tab is already shown.
		/// </summary>
		public void OnPushToBankLuckOfMoney ()
		{
				OnBank ();
		}
		
		public void OnPushToBankLuckOfMoneyCash ()
		{
				needToJumpCash = true;
				OnBank ();
		}

		public void ShowLuckOfMoney(Resource r)
		{
				// Gets this object as pushNotificationObject and its resource before updateData,
				// so the popup has both when it refreshes.
				GameObject luckmoney = Instantiate (luckOfMoneyGameObject);
				luckmoney.transform.parent = camera;
				luckmoney.transform.localPosition = new Vector3 (0, 0, -13);
				luckmoney.transform.localScale = Vector3.one;
				luckmoney.GetComponent<LuckOfMoneyController> ().pushNotificationObject = gameObject;
				luckmoney.GetComponent<LuckOfMoneyController> ().resource = r;
				luckmoney.GetComponent<LuckOfMoneyController> ().updateData ();
		}
		
		/// <summary>
		/// Character tab contents: every bullet-proof and glove entry, followed by the golden clip
		/// and golden bullet.
		/// </summary>
		private WeaponConfiguration.ShopItem [] characterList;
		
		/// <summary>
		/// Kept whole; unavailable payments are filtered out only when the bank tab is drawn.
		/// </summary>
		private WeaponConfiguration.Payment [] payments;
		
		// Use this for initialization
		void Start ()
		{
				// One ArrayList is filled, converted and cleared twice. ToArray(typeof(ShopItem))
				// throws if any entry is not a ShopItem.
				ArrayList shopItems = new ArrayList ();
				shopItems.AddRange (GameZomSetting.GetInstance ().weaponConfiguration.bulletProofs);
				shopItems.AddRange (GameZomSetting.GetInstance ().weaponConfiguration.gloves);
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.goldenClip);
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.goldenBullet);
				characterList = (WeaponConfiguration.ShopItem [])shopItems.ToArray (typeof(WeaponConfiguration.ShopItem));
				shopItems.Clear ();
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.normalGrenade);
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.highGrenade);
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.burnGrenade);
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.healthRecover);
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.timeFreeze);
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.headLargen);
				shopItems.Add (GameZomSetting.GetInstance ().weaponConfiguration.zombieAttractTarget);
				itemList = (WeaponConfiguration.ShopItem [])shopItems.ToArray (typeof(WeaponConfiguration.ShopItem));
				shopItems.Clear ();
				payments = GameZomSetting.GetInstance ().weaponConfiguration.payments;
				// updateTable reads all three arrays, so tab switches that call it before Start
				// has run would hit null arrays.
				updateTable ();

				// For a player whose isRMBPlayer is false, the first shop visit in a session with
				// the flag set always shows the bonus, and the flag is cleared. Later visits show
				// it at random: Random.Range(1, 4) on ints yields 1, 2 or 3, so a one-in-three
				// chance. Players with isRMBPlayer set never see it.
				if (GameZomSetting.GetInstance ().notShowFirstPurchaseBonusThisSession && !GameZomSetting.GetInstance ().playerConfiguration.isRMBPlayer) {
						firstPurchaseBonusObject.SetActive (true);
						GameZomSetting.GetInstance ().notShowFirstPurchaseBonusThisSession = false;
				} else {
						if (!GameZomSetting.GetInstance ().playerConfiguration.isRMBPlayer) {
								if (Random.Range (1, 4) == 1) {
										firstPurchaseBonusObject.SetActive (true);
								}
						}
				}
				// Set last in Start, so GetInstance returns null before Start and again after
				// OnDestroy.
				_instance = this;
		}

		private static ShopManagerLogic _instance;

		public static ShopManagerLogic GetInstance ()
		{
				return _instance;
		}

		void OnDestroy ()
		{
				_instance = null;
		}
		
		/// <summary>
		/// Must be set before a billing success arrives; OnPaymentSuccess reads its sku.
		/// </summary>
		public WeaponConfiguration.Payment curPayment;
		
		private void OnPaymentSuccess (int billingId, string data)
		{
				GameZomSetting.GetInstance ().OnPaySuccess (curPayment.sku);
				OnPaySuccess ();
				Debug.Log ("On billing success : " + billingId);
		}

		public void tryEquipAutomatic (WeaponConfiguration.ShopItem item)
		{
				GameZomSetting.GetInstance ().tryEquipCharacter (item);		
				topBar.SendMessage ("updateUserInfo");
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		}

		public void UpdateDataInTable ()
		{
				topBar.SendMessage ("updateUserInfo");
		}

		// The cells of the shown tab, children of this object.
		private System.Collections.Generic.List<Transform> cells = new System.Collections.Generic.List<Transform> ();

		/// <summary>
		/// The cell is named after the item id when an item is given, otherwise after the payment
		/// sku, so at least one must be non-null. Cells stack downward by 100 units: the third cell
		/// added sits at y -200. The manager reference lets the cell call back into this class.
		/// </summary>
		private void addCell (Transform prefab, WeaponConfiguration.ShopItem item, WeaponConfiguration.Payment payment)
		{
				Transform cell = Instantiate (prefab);
				cell.name = item != null ? item.id : payment.sku;
				cell.parent = transform;
				cell.localScale = new Vector3 (1, 1, 1);
				cell.localPosition = new Vector3 (0, -cells.Count * 100, 0);
				cells.Add (cell);
				ShopTableCell shopCell = cell.GetComponent<ShopTableCell> ();
				shopCell.manager = this;
				shopCell.item = item;
				shopCell.payment = payment;
				shopCell.updateData ();
		}

		/// <summary>
		/// Destroy takes effect at the end of the frame, but the list is cleared at once, so new
		/// cells start again at y 0. On the bank tab, skipped payments leave no gap because the
		/// position comes from cells.Count: with payments [available, unavailable, available], the
		/// cells land at y 0 and -100.
		/// </summary>
		private void updateTable ()
		{		
				Debug.Log ("updateTable:" + currentForce);
				foreach (Transform cell in cells) {
						Destroy (cell.gameObject);
				}
				cells.Clear ();
				if (currentForce == Force.CHARACTOR) {
						for (int x=0; x<characterList.Length; x++) {
								addCell (characterCell, characterList [x], null);
						}
				} else if (currentForce == Force.ITEMS) {
						for (int x=0; x<itemList.Length; x++) {
								addCell (itemCell, itemList [x], null);
						}
				} else if (currentForce == Force.BAMK) {
						for (int x=0; x<payments.Length; x++) {					
								if (payments [x].isAvailable) {
										addCell (bankCell, null, payments [x]);
								}			
						}
				}
		}
}
