/*
 * While night vision is on, turns off the camera's Skybox and paints a fixed dark green
 * background; when it goes off, turns the Skybox back on. Messager.OnUseNVG drives both changes.
 */
using System;
using UnityEngine;

public class InfrarSkyboxManager : MonoBehaviour
{
	public enum ViewMode
	{
		Default,
		Infrared
	}

	public PerformanceManager.PerformanceLevel NeedLevel = PerformanceManager.PerformanceLevel.Low;

	private Skybox skybox;

	private InfrarSkyboxManager.ViewMode viewMode;

	private void OnDisable()
	{
		Messager.OnUseNVG -= new Action<bool>(this.SetInfrared);
	}

	private void OnEnable()
	{
		// Compares enum order, so below NeedLevel the component disables itself and never
		// subscribes.
		if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < this.NeedLevel)
		{
			base.enabled = false;
			return;
		}
		Messager.OnUseNVG += new Action<bool>(this.SetInfrared);
	}

	public void SetInfrared(bool _infrared)
	{
		if (_infrared)
		{
			if (this.viewMode == InfrarSkyboxManager.ViewMode.Infrared)
			{
				return;
			}
			this.viewMode = InfrarSkyboxManager.ViewMode.Infrared;
			// The skybox is cached in Start, so a call made before Start only records the mode.
			if (this.skybox != null)
			{
				this.skybox.enabled = false;
				base.GetComponent<Camera>().backgroundColor = new Color(0.03f, 0.07f, 0.01f, 1f);
			}
		}
		else if (this.viewMode != InfrarSkyboxManager.ViewMode.Default)
		{
			this.viewMode = InfrarSkyboxManager.ViewMode.Default;
			if (this.skybox != null)
			{
				this.skybox.enabled = true;
			}
		}
	}

	private void Start()
	{
		this.skybox = base.GetComponent<Skybox>();
	}
}
