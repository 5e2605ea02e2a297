/*
 * Scrolls the _DecalTex offset left by one unit per second and wraps it from below -1 back to 0.
 * It works on the shared material, so every renderer using that material scrolls.
 */
using UnityEngine;

public class FlashControl : MonoBehaviour
{
    private float offsetX;

    private Material material;

    private void Start()
    {
        material = GetComponent<Renderer>().sharedMaterial;
    }

    private void Update()
    {
        offsetX -= Time.deltaTime;
        if (offsetX < -1f)
        {
            offsetX = 0f;
        }

        Vector2 offset = new Vector2(offsetX, 0f);
        material.SetTextureOffset("_DecalTex", offset);
    }
}
