using UnityEngine;


/// <summary>
/// OnRenderImage is declared with an empty body, so nothing is written to dest.
/// </summary>
public class hha : MonoBehaviour
{
    void OnRenderImage(RenderTexture src,RenderTexture dest)
    { }
}
