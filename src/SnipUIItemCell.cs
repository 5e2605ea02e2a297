using UnityEngine;

/// <summary>
/// A HUD item cell that forwards clicks on its item to the manager.
/// </summary>
public class SnipUIItemCell : MonoBehaviour
{
		public void OnItemClick ()
		{
				manager.OnUserItem (item);
		}

		public WeaponConfiguration.ShopItem item;

		public SnipUIManager manager;
	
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
