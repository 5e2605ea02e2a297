using UnityEngine;

/// <summary>
/// topRange and range start at zero and are meant to be set in the inspector.
/// </summary>
public class EquipTableBar : MonoBehaviour {
	
	public float topRange = 0;
	public float range = 0;
	
	public void OnDrag(float rate){
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
