using UnityEngine;


/// <summary>
/// OnRenderImage passes the frame through unchanged.
/// </summary>
public class hha : MonoBehaviour
{
    void OnRenderImage(RenderTexture src,RenderTexture dest)
    {
        Graphics.Blit(src, dest);
    }
}
