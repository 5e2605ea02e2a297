using UnityEngine;

public class SnipUIItemSlot : MonoBehaviour
{
		public bool itemEable;
		public void OnItemClick ()
		{
				// Clicks are ignored while the slot is disabled.
				if (itemEable) {
						iUIItemSlotCallback.OnUserItem (item);
				}
		}

		public WeaponConfiguration.ShopItem item;

		public IUIItemSlotCallback iUIItemSlotCallback;
	
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
		}

		public void updateData ()
		{
		}
}
