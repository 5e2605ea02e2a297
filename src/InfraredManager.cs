/*
 * Swaps every child renderer between its own materials and generated thermal copies when
 * Messager.OnUseNVG fires. Start records each renderer's materials in mRenderMap, loads the
 * shaders and texture chosen by mCurrentShader, and enters infrared at once if ViewManager is
 * already in that mode. SetInfrared builds the copies on first use, sets their shader, texture and
 * range floats, and assigns them, or puts the originals back. AnimalKilled and SetAnimalDie set
 * dyingInfrared, which gives animal materials the dying ranges. OnDestroy frees the copies.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class InfraredManager : MonoBehaviour
{
	public enum ViewMode
	{
		Default,
		Infrared
	}

	public enum ShaderType
	{
		AnimalShader,
		Environment
	}

	/// <summary>
	/// One entry per renderer: the two arrays are index-aligned, infraredMaterial slots stay null
	/// until first needed, and isEnabled is the renderer's enabled state captured in Start.
	/// </summary>
	public class MaterialMap
	{
		public Material[] originalMaterial;

		public Material[] infraredMaterial;

		public bool isEnabled;
	}

	public PerformanceManager.PerformanceLevel NeedLevel = PerformanceManager.PerformanceLevel.Low;

	/// <summary>
	/// When true, the original sharedMaterials are stored and restored; when false, per-renderer
	/// instances from Renderer.materials are used. Start forces false for AnimalShader.
	/// </summary>
	public bool IsShare = true;

	public InfraredManager.ShaderType mCurrentShader = InfraredManager.ShaderType.Environment;

	public Dictionary<Renderer, InfraredManager.MaterialMap> mRenderMap = new Dictionary<Renderer, InfraredManager.MaterialMap>();

	private Shader infraredShader;

	private Shader infraredAlphaShader;

	private Texture infraredTexture;

	/// <summary>
	/// These values feed _RangeMin and _RangeMax. Living animals get 0.3 to infraredMin (0.5).
	/// Renderers named with XNF_XNF get infraredMaxPlayer (0.75) as min and infraredMinPlayer (1)
	/// as max. Dying animals get 0.15 to 0.25, and environment materials get infraredMin2 (0) to
	/// infraredMax2 (0.5).
	/// </summary>
	private float infraredMin = 0.5f;

	private float infraredMax = 0.65f;

	private float infraredMinPlayer = 1f;

	private float infraredMaxPlayer = 0.75f;

	private float environmentMinRange = 0.25f;

	private float environmentMaxRange = 0.15f;

	private InfraredManager.ViewMode viewMode;

	private float infraredMin2;

	private float infraredMax2 = 0.5f;

	/// <summary>
	/// Set by AnimalKilled and SetAnimalDie and cleared only in OnEnable; while it is set,
	/// SetInfrared stops forcing renderers on and uses the dying ranges.
	/// </summary>
	private bool dyingInfrared;

	public void AnimalDie(float _percent)
	{
		// Refreshes the range floats on every live renderer's thermal copies, creating any missing
		// copies from the originals.
		foreach (Renderer current in this.mRenderMap.Keys)
		{
			if (current != null)
			{
				InfraredManager.MaterialMap materialMap = this.mRenderMap[current];
				for (int i = 0; i < materialMap.infraredMaterial.Length; i++)
				{
					if (materialMap.infraredMaterial[i] == null)
					{
						materialMap.infraredMaterial[i] = new Material(materialMap.originalMaterial[i]);
					}
					// Renderers named with XNF_XNF keep the same 0.75 to 1 range as in
					// SetInfrared; all others get 0.3 to 0.5.
					if (!current.name.Contains("XNF_XNF"))
					{
						materialMap.infraredMaterial[i].SetFloat("_RangeMin", 0.3f);
						materialMap.infraredMaterial[i].SetFloat("_RangeMax", this.infraredMin);
					}
					else
					{
						materialMap.infraredMaterial[i].SetFloat("_RangeMin", this.infraredMaxPlayer);
						materialMap.infraredMaterial[i].SetFloat("_RangeMax", this.infraredMinPlayer);
					}
				}
				if (this.viewMode == InfraredManager.ViewMode.Infrared)
				{
					// Assigned only while infrared is on, so outside it the copies are updated but
					// not shown.
					current.sharedMaterials = materialMap.infraredMaterial;
				}
			}
		}
	}

	public void AnimalKilled()
	{
		this.dyingInfrared = true;
		if (this.viewMode == InfraredManager.ViewMode.Infrared)
		{
			// Rebuilt with the dying ranges: SetInfrared skips a request for the current mode.
			this.viewMode = InfraredManager.ViewMode.Default;
			this.SetInfrared(true);
		}
	}

	private IEnumerator ChageAnimDie()
	{
		bool dying = true;
		float dyingTimer = 0f;
		float dyingTimeOut = 2f;
		// Time is accumulated from Time.time differences rather than by counting the 0.05 s waits.
		// Example: after about 1 s the call receives 0.5.
		float nowTime = Time.time;
		while (dying)
		{
			dyingTimer += Time.time - nowTime;
			nowTime = Time.time;
			// Ends after two seconds or as soon as the view returns to default; the last pass
			// still calls AnimalDie with the timer clamped to 2, which gives 1.
			if (dyingTimer > dyingTimeOut || this.viewMode == InfraredManager.ViewMode.Default)
			{
				if (dyingTimer > dyingTimeOut)
				{
					dyingTimer = dyingTimeOut;
				}
				dying = false;
			}
			this.AnimalDie(dyingTimer / dyingTimeOut);
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}

	/// <summary>
	/// The copied infrared materials are destroyed, also for renderers already gone, and without
	/// IsShare the per-renderer copies read in Start; shared originals belong to the renderers.
	/// </summary>
	private void OnDestroy()
	{
		foreach (Renderer current in this.mRenderMap.Keys)
		{
			InfraredManager.MaterialMap materialMap = this.mRenderMap[current];
			for (int i = 0; i < materialMap.infraredMaterial.Length; i++)
			{
				if (materialMap.infraredMaterial[i] != null)
				{
					UnityEngine.Object.Destroy(materialMap.infraredMaterial[i]);
				}
				if (!this.IsShare && materialMap.originalMaterial[i] != null)
				{
					UnityEngine.Object.Destroy(materialMap.originalMaterial[i]);
				}
			}
		}
		this.mRenderMap.Clear();
	}

	private void OnDisable()
	{
		Messager.OnUseNVG -= new Action<bool>(this.SetInfrared);
	}

	private void OnEnable()
	{
		// Compares enum order, so a lower current level leaves this component off and
		// unsubscribed.
		if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < this.NeedLevel)
		{
			base.enabled = false;
			return;
		}
		Messager.OnUseNVG += new Action<bool>(this.SetInfrared);
		this.dyingInfrared = false;
	}

	public void SetAnimalDie()
	{
		this.dyingInfrared = true;
		if (this.viewMode == InfraredManager.ViewMode.Infrared)
		{
			// The coroutine starts only in infrared; otherwise the flag alone makes the next
			// switch to infrared use the dying ranges.
			base.StartCoroutine(this.ChageAnimDie());
		}
	}

	public void SetInfrared(bool _infrared)
	{
		// Checked here too because Start and AnimalKilled call this method directly, not only
		// through the subscription.
		if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < this.NeedLevel)
		{
			base.enabled = false;
			return;
		}
		if (_infrared)
		{
			// A repeated request for the current mode is ignored, so the copies are rebuilt only
			// after a mode change.
			if (this.viewMode == InfraredManager.ViewMode.Infrared)
			{
				return;
			}
			this.viewMode = InfraredManager.ViewMode.Infrared;
			// Set once per switch into infrared, for any shader that reads _ThermalLuminance.
			Shader.SetGlobalFloat("_ThermalLuminance", 1f);
			using (Dictionary<Renderer, InfraredManager.MaterialMap>.KeyCollection.Enumerator enumerator = this.mRenderMap.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Renderer current = enumerator.Current;
					if (!(current == null))
					{
						// Living renderers are forced visible in infrared; the default branch
						// restores the state captured in Start, but only for AnimalShader.
						if (!this.dyingInfrared)
						{
							current.enabled = true;
						}
						InfraredManager.MaterialMap materialMap = this.mRenderMap[current];
						for (int i = 0; i < materialMap.infraredMaterial.Length; i++)
						{
							// Thermal copies are made from the originals on first use and then
							// reused on later switches.
							if (materialMap.infraredMaterial[i] == null)
							{
								materialMap.infraredMaterial[i] = new Material(materialMap.originalMaterial[i]);
							}
							if (this.mCurrentShader == InfraredManager.ShaderType.AnimalShader)
							{
								// XNF_XNF renderers keep the shader copied from their original and
								// only get new ranges and a 0.9 clamp.
								if (!current.name.Contains("XNF_XNF"))
								{
									materialMap.infraredMaterial[i].shader = this.infraredShader;
									materialMap.infraredMaterial[i].SetTexture("_DiffTex", this.infraredTexture);
									if (!this.dyingInfrared)
									{
										materialMap.infraredMaterial[i].SetFloat("_RangeMin", 0.3f);
										materialMap.infraredMaterial[i].SetFloat("_RangeMax", this.infraredMin);
										materialMap.infraredMaterial[i].SetFloat("_DiffClamp", 1f);
									}
									else
									{
										materialMap.infraredMaterial[i].SetFloat("_RangeMin", this.environmentMaxRange);
										materialMap.infraredMaterial[i].SetFloat("_RangeMax", this.environmentMinRange);
									}
								}
								else
								{
									materialMap.infraredMaterial[i].SetFloat("_RangeMin", this.infraredMaxPlayer);
									materialMap.infraredMaterial[i].SetFloat("_RangeMax", this.infraredMinPlayer);
									materialMap.infraredMaterial[i].SetFloat("_DiffClamp", 0.9f);
								}
							}
							else
							{
								// Originals whose shader name contains Transparent get the alpha
								// thermal shader; all others get the opaque one.
								if (materialMap.originalMaterial[i].shader.name.Contains("Transparent"))
								{
									materialMap.infraredMaterial[i].shader = this.infraredAlphaShader;
								}
								else
								{
									materialMap.infraredMaterial[i].shader = this.infraredShader;
								}
								materialMap.infraredMaterial[i].SetTexture("_DiffTex", this.infraredTexture);
								materialMap.infraredMaterial[i].SetFloat("_RangeMin", this.infraredMin2);
								materialMap.infraredMaterial[i].SetFloat("_RangeMax", this.infraredMax2);
							}
						}
						if (this.IsShare)
						{
							current.materials = materialMap.infraredMaterial;
						}
						else
						{
							current.materials = materialMap.infraredMaterial;
						}
					}
				}
				return;
			}
		}
		// Reached when _infrared is false; a request for default while already in default does
		// nothing.
		if (this.viewMode != InfraredManager.ViewMode.Default)
		{
			this.viewMode = InfraredManager.ViewMode.Default;
			using (Dictionary<Renderer, InfraredManager.MaterialMap>.KeyCollection.Enumerator enumerator = this.mRenderMap.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Renderer current = enumerator.Current;
					if (!(current == null))
					{
						InfraredManager.MaterialMap materialMap = this.mRenderMap[current];
						if (this.IsShare)
						{
							current.sharedMaterials = materialMap.originalMaterial;
						}
						else
						{
							current.materials = materialMap.originalMaterial;
						}
						if (this.mCurrentShader == InfraredManager.ShaderType.AnimalShader)
						{
							current.enabled = materialMap.isEnabled;
						}
					}
				}
			}
		}
	}

	private void Start()
	{
		if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < this.NeedLevel)
		{
			base.enabled = false;
			return;
		}
		if (this.mCurrentShader == InfraredManager.ShaderType.AnimalShader)
		{
			// Animal renderers always work on per-renderer instances.
			this.IsShare = false;
		}
		Renderer[] renderers = base.GetComponentsInChildren<Renderer>();
		if (renderers != null)
		{
			if (this.IsShare)
			{
				for (int i = 0; i < renderers.Length; i++)
				{
					Renderer renderer = renderers[i];
					bool isParticles = false;
					// In shared mode, a renderer whose first shared material uses a Particles
					// shader is left out of the map, so infrared never changes it.
					if (renderer.sharedMaterials != null)
					{
						Material material = renderer.sharedMaterials[0];
						if (material != null && material.shader.name.Contains("Particles"))
						{
							isParticles = true;
						}
					}
					if (!isParticles)
					{
						InfraredManager.MaterialMap materialMap = new InfraredManager.MaterialMap();
						materialMap.originalMaterial = renderer.sharedMaterials;
						materialMap.infraredMaterial = new Material[materialMap.originalMaterial.Length];
						materialMap.isEnabled = renderer.enabled;
						this.mRenderMap.Add(renderer, materialMap);
					}
				}
			}
			else
			{
				for (int j = 0; j < renderers.Length; j++)
				{
					Renderer renderer = renderers[j];
					InfraredManager.MaterialMap materialMap = new InfraredManager.MaterialMap();
					// Reading Renderer.materials gives this renderer its own material instances,
					// which OnDestroy later destroys.
					materialMap.originalMaterial = renderer.materials;
					materialMap.infraredMaterial = new Material[materialMap.originalMaterial.Length];
					materialMap.isEnabled = renderer.enabled;
					this.mRenderMap.Add(renderer, materialMap);
				}
			}
		}
		if (this.mCurrentShader == InfraredManager.ShaderType.AnimalShader)
		{
			this.infraredShader = Shader.Find("Custom/ThermalBody");
			this.infraredTexture = (Resources.Load("Shader/Thermal_Animal") as Texture);
		}
		else
		{
			this.infraredShader = Shader.Find("Custom/ThermalDiffuse");
			this.infraredAlphaShader = Shader.Find("Custom/ThermalAlphaDiffuse");
			this.infraredTexture = (Resources.Load("Shader/Thermal_Environment") as Texture);
		}
		// Applies infrared if the mode was already switched on before this object started.
		if (SingletonUnity<ViewManager>.HasInstance && SingletonUnity<ViewManager>.Instance.Mode == InfraredManager.ViewMode.Infrared)
		{
			this.SetInfrared(true);
		}
	}
}
