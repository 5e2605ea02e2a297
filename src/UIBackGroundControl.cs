/*
 * In Awake, resizes a background sprite (or a texture when no sprite is present) so it still
 * covers a screen whose aspect differs from 1280x720.
 */
using UnityEngine;

public class UIBackGroundControl : MonoBehaviour {

    
    public UIBackGroundControl()
    {
        
    }
    
    private float designWidth = 1280;
	private float designHeight = 720;

	void Awake()
	{
		UISprite spr = GetComponent<UISprite> ();
		if (spr != null)
		{
			// The height is scaled by (1280/screen width)*(screen height/720): a 16:9 screen
			// leaves it about unchanged, and a 4:3 screen makes it about a third taller. Any
			// change also adds 10 to both width and height.
			float scaledHeight = designWidth / Screen.width * spr.height;
			int newHeight = Mathf.FloorToInt (scaledHeight * (Screen.height / designHeight));
			if (newHeight != spr.height) {
				spr.height = newHeight + 10;
				spr.width += 10;
			}
			return;
		}

		UITexture tex = GetComponent<UITexture> ();
		if (tex != null) {
			float scaledHeight = designWidth / Screen.width * tex.height;
			int newHeight = Mathf.FloorToInt (scaledHeight * (Screen.height / designHeight));
			if (newHeight != tex.height) {
				tex.height = newHeight + 10;
				tex.width += 10;
			}
		}
	}
    void Start()
    {
    }
    void Update()
    {
        
    }

}
