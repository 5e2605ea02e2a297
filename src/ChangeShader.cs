/*
 * Swaps a renderer's shader in Awake based on the device performance level and on whether the
 * object is Ground or Animal. Below the required level, Animal objects are destroyed and others
 * fall back to Mobile/MyDiffuse. Otherwise Ground gets Custom/MyMask and Animal gets
 * Custom/ThermalOrgan. When not playing on Windows editor or player, Animal gets MobileOrganLow
 * and others get MyDiffuse.
 */
using System;
using UnityEngine;

public class ChangeShader : MonoBehaviour
{
	public enum ChangeType
	{
		Ground,
		Animal
	}

	private void Awake()
	{
		if (Application.isPlaying)
		{
			// This relies on the PerformanceLevel ordering: with the default NeedLevel of Low,
			// this branch runs only when the current level ranks below Low.
			if (this.NeedLevel > Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel())
			{
				if (this.TheChangeType == ChangeShader.ChangeType.Animal)
				{
					// The object is deactivated first because Destroy takes effect only after the
					// current frame's updates.
					base.gameObject.active = false;
					UnityEngine.Object.Destroy(base.gameObject);
					return;
				}
				this.material = base.GetComponent<Renderer>().sharedMaterial;
				if (!this.material.shader.name.Contains("MyDiffuse"))
				{
					this.material.shader = Shader.Find("Mobile/MyDiffuse");
				}
			}
			else if (this.TheChangeType == ChangeShader.ChangeType.Ground)
			{
				// On Windows editor and player, .material gives a per-renderer copy, so the shared
				// asset is left untouched. Elsewhere the shared material is edited, which changes
				// every renderer that uses it.
				if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
				{
					this.material = base.GetComponent<Renderer>().sharedMaterial;
				}
				else
				{
					this.material = base.GetComponent<Renderer>().material;
				}
				if (!this.material.shader.name.Contains("MyMask"))
				{
					this.material.shader = Shader.Find("Custom/MyMask");
				}
			}
			else if (this.TheChangeType == ChangeShader.ChangeType.Animal)
			{
				if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
				{
					this.material = base.GetComponent<Renderer>().sharedMaterial;
				}
				else
				{
					this.material = base.GetComponent<Renderer>().material;
				}
				this.material.shader = Shader.Find("Custom/ThermalOrgan");
			}
		}
		if (!Application.isPlaying && (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer))
		{
			Debug.LogWarning("shader has change may be galaxy y some problem");
			if (this.TheChangeType == ChangeShader.ChangeType.Animal)
			{
				this.material = base.GetComponent<Renderer>().sharedMaterial;
				if (!this.material.shader.name.Contains("MobileOrganLow"))
				{
					this.material.shader = Shader.Find("Custom/MobileOrganLow");
				}
			}
			else
			{
				this.material = base.GetComponent<Renderer>().sharedMaterial;
				if (!this.material.shader.name.Contains("MyDiffuse"))
				{
					this.material.shader = Shader.Find("Mobile/MyDiffuse");
				}
			}
		}
	}

	public ChangeShader.ChangeType TheChangeType;

	private Material material;

	public PerformanceManager.PerformanceLevel NeedLevel = PerformanceManager.PerformanceLevel.Low;
}
