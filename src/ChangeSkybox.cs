using System;
using UnityEngine;

public class ChangeSkybox : MonoBehaviour
{
	/// <summary>
	/// On Start, when the device ranks below NeedLevel, removes the Skybox and fills the camera
	/// background with color instead, so a Camera must then be on the object.
	/// </summary>
	private void Start()
	{
		if (this.NeedLevel > Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel())
		{
			Skybox skybox = base.GetComponent<Skybox>();
			if (skybox != null)
			{
				UnityEngine.Object.Destroy(skybox);
				base.GetComponent<Camera>().backgroundColor = this.color;
			}
		}
	}

	public PerformanceManager.PerformanceLevel NeedLevel = PerformanceManager.PerformanceLevel.Low;

	public Color32 color = Color.blue;
}
