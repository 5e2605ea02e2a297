using UnityEngine;

public class EuiqpItemNumController : MonoBehaviour {

	
	/// <summary>
	/// A negative count hides this object; zero or more shows it.
	/// </summary>
	public void setNum(int num){
		if(num < 0){
			gameObject.SetActive(false);
		}
		else{
			gameObject.SetActive(true);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
