/*
 * Each FixedUpdate sets the UIRoot manual height to ManualHeight. Screens taller than the design
 * ratio use a width-fitted height instead: 1080x2160 gives 640/1080*2160 = 1280.
 */
using UnityEngine;

public class UIRootExtend : MonoBehaviour {

	public int ManualWidth = 640;
	public int ManualHeight = 960;
	private UIRoot uiRoot;
	
	void Awake () {
		uiRoot = GetComponent<UIRoot> ();
	}

	void FixedUpdate () {
		if (System.Convert.ToSingle(Screen.height) / Screen.width > System.Convert.ToSingle(ManualHeight) / ManualWidth) 
		{
			uiRoot.manualHeight = Mathf.RoundToInt (System.Convert.ToSingle (ManualWidth) / Screen.width * Screen.height);
		} 
		else 
		{
			uiRoot.manualHeight = ManualHeight;
		}
	}
}
