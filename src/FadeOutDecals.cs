using UnityEngine;

public class FadeOutDecals : MonoBehaviour {
	private float startTime;
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Starting fully opaque, alpha falls by one per second after ten seconds, reaching zero
		// about eleven seconds in.
		if (startTime + 10 < Time.time) {
			Vector4 color=(Vector4)GetComponent<Renderer>().material.color;
			color.w-=1*Time.deltaTime;
			GetComponent<Renderer>().material.color=color;
		}
	}
}
