/*
 * Makes the main camera render a depth texture and passes every rendered frame through the
 * assigned material.
 */
using UnityEngine;

public class DepthTe : MonoBehaviour {
	
	public Material mat;

	void Start () {
		Camera.main.depthTextureMode = DepthTextureMode.Depth;
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dest) {
		Graphics.Blit (src, dest, mat);
	}
}
