/*
 * On an NGUI click, plays audioName through AudioManager if the component is enabled and the name
 * is not empty.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Play Sound")]
public class MyUIPlaySound : MonoBehaviour
{
	public string audioName = "UI_beep";

	public MyUIPlaySound()
	{
	}

	private void OnClick()
	{
		if (base.enabled && !string.IsNullOrEmpty(this.audioName))
		{
			SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(this.audioName);
		}
	}
}
