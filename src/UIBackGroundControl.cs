using UnityEngine;

/// <summary>
/// Resizes a background sprite or texture in Awake for a 1280x720 design size.
/// </summary>
public class UIBackGroundControl : MonoBehaviour {

    
    public UIBackGroundControl()
    {
        
    }
    
    private float MyScreenW = 1280;
	private float MyScreenH = 720;

	void Awake()
	{
		UISprite spr = GetComponent<UISprite> ();
		if (spr != null)
		{
			// Rescales height by aspect ratio. At 1024x768, h*1.25*1.067 ≈ 1.33h. At 16:9 it stays
			// h.
			float temph = MyScreenW / Screen.width * spr.height;
			int finalH = Mathf.FloorToInt (temph * (Screen.height / MyScreenH));
			if (finalH != spr.height) {
				// Adds 10 px to both sides to hide edge gaps. This happens only when the height
				// changed.
				spr.height = finalH + 10;
				spr.width += 10;
			}
			return;
		}

		UITexture tex = GetComponent<UITexture> ();
		if (tex != null) {
			float temp = MyScreenW / Screen.width * tex.height;
			int final = Mathf.FloorToInt (temp * (Screen.height / MyScreenH));
			if (final != tex.height) {
				tex.height = final + 10;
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
