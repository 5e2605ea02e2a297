using UnityEngine;

/// <summary>
/// Scale factors measured against an 800x480 reference screen.
/// </summary>
public class MyGlobalDefine
{
	public const float float_0 = 800f;

	public const float float_1 = 480f;

	public static Vector2 vector2_0;

	public static Vector2 vector2_1;

	public static bool bool_0;

	public MyGlobalDefine()
	{
	}

	public static float GetScreenDPI()
	{
		float dpi = Screen.dpi;
		// Screen.dpi reports 0 when the device gives no value, so 200 is used instead.
		if (dpi <= 0f)
		{
			dpi = 200f;
		}
		return dpi;
	}

	public static Vector2 GetScreenScale()
	{
		if (!MyGlobalDefine.bool_0)
		{
			MyGlobalDefine.init();
		}
		return MyGlobalDefine.vector2_0;
	}

	public static Vector2 GetScreenScaleRec()
	{
		if (!MyGlobalDefine.bool_0)
		{
			MyGlobalDefine.init();
		}
		return MyGlobalDefine.vector2_1;
	}

	/// <summary>
	/// Each factor is clamped to 0.6..1.8. For 1920x1080, 2.4 and 2.25 both become 1.8, and the
	/// reciprocals 0.42 and 0.44 both become 0.6.
	/// </summary>
	public static void init()
	{
		MyGlobalDefine.vector2_0.x = Mathf.Clamp(Screen.width / 800f, 0.6f, 1.8f);
		MyGlobalDefine.vector2_0.y = Mathf.Clamp(Screen.height / 480f, 0.6f, 1.8f);
		MyGlobalDefine.vector2_1.y = Mathf.Clamp(480f / Screen.height, 0.6f, 1.8f);
		MyGlobalDefine.vector2_1.x = Mathf.Clamp(800f / Screen.width, 0.6f, 1.8f);
		MyGlobalDefine.bool_0 = true;
	}
}
