/*
 * Runs the camera's rendered frame through mat via Graphics.Blit, logging every frame it does so.
 */
using UnityEngine;

public class TryCameraEffect : MonoBehaviour
{
    public Material mat;
	void Start () {
	    
	}
	
	void Update () {
	    
	}

    void OnRenderImage(RenderTexture src,RenderTexture dest)
    {
        Debug.Log("OnRenderImage");
        Graphics.Blit(src, dest, mat);
    }
}
