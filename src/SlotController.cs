/*
 * Holds sprite-name lists for three slot reels, a default local position and scale for spin items,
 * and a spinItem object. OnBack returns to the previous level through LevelController.
 */
using UnityEngine;

public class SlotController : MonoBehaviour {

 	/// <summary>
 	/// The left reel has its own five names.
 	/// </summary>
 	private string[] leftSpinItems = {"newslots_item_20",
     								"newslots_item_21",
     								"newslots_item_22",
     								"newslots_item_23",
     								"newslots_item_24"};

  	/// <summary>
  	/// The middle and right reels use the same nine names in the same order.
  	/// </summary>
  	private string[] midSpinItems = {"newslots_item_25",
    								"newslots_item_26",
    								"newslots_item_27",
    								"newslots_item_28",
    								"newslots_item_29",
    								"newslots_item_30",
    								"newslots_item_31",
    								"newslots_item_32",
    								"newslots_item_33"};

  	private string[] rightSpinItems = {"newslots_item_25",
    								"newslots_item_26",
    								"newslots_item_27",
    								"newslots_item_28",
    								"newslots_item_29",
    								"newslots_item_30",
    								"newslots_item_31",
    								"newslots_item_32",
    								"newslots_item_33"};
  											
	private Vector3 spinItemDefaultPosition = new Vector3 (0, -0.1224549f, -0.9999964f);
	private Vector3 spinItemDefaultScale = new Vector3 (0.9124998f, 0.4625f, 1);
	public GameObject spinItem;
	
	public void OnBack ()
	{
		LevelController.GetInstance ().backLastLevel ();
	}
	
	private float zeroSpinGridY;

	public void OnSpinLeft(){
	}
	
	public void OnSpinMid()
	{
	}
	
	public void OnSpinRight()
	{
	}
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
