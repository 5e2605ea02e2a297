/*
 * Screen scale factors relative to an 800 by 480 reference layout, computed once on first use.
 */
using UnityEngine;

public class MyGlobalDefine
{
	public const float ReferenceWidth = 800f;

	public const float ReferenceHeight = 480f;

	public static Vector2 ScreenScale;

	public static Vector2 ScreenScaleRec;

	public static bool IsInited;

	public MyGlobalDefine()
	{
	}

	public static float GetScreenDPI()
	{
		float dpi = Screen.dpi;
		// Screen.dpi is 0 when the platform cannot report it, so 200 is used instead.
		if (dpi <= 0f)
		{
			dpi = 200f;
		}
		return dpi;
	}

	public static Vector2 GetScreenScale()
	{
		if (!MyGlobalDefine.IsInited)
		{
			MyGlobalDefine.init();
		}
		return MyGlobalDefine.ScreenScale;
	}

	public static Vector2 GetScreenScaleRec()
	{
		if (!MyGlobalDefine.IsInited)
		{
			MyGlobalDefine.init();
		}
		return MyGlobalDefine.ScreenScaleRec;
	}

	public static void init()
	{
		// Each factor is clamped on its own, so the reciprocal is not always the exact inverse.
		// Example: a width of 1600 gives 2.0, clamped to 1.8, and a reciprocal of 0.5, clamped to
		// 0.6.
		MyGlobalDefine.ScreenScale.x = Mathf.Clamp(Screen.width / MyGlobalDefine.ReferenceWidth, 0.6f, 1.8f);
		MyGlobalDefine.ScreenScale.y = Mathf.Clamp(Screen.height / MyGlobalDefine.ReferenceHeight, 0.6f, 1.8f);
		MyGlobalDefine.ScreenScaleRec.y = Mathf.Clamp(MyGlobalDefine.ReferenceHeight / Screen.height, 0.6f, 1.8f);
		MyGlobalDefine.ScreenScaleRec.x = Mathf.Clamp(MyGlobalDefine.ReferenceWidth / Screen.width, 0.6f, 1.8f);
		MyGlobalDefine.IsInited = true;
	}
}
