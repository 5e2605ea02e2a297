/*
 * While enabled, swaps the current weapon's "Diffuse" materials to a light shader and pulses their
 * _RimColor alpha along myCurve; on disable it puts "Mobile/Diffuse" back. OnEnable calls
 * InitOtherLight to fill otherMaterials, Update animates that list each frame, and OnDisable calls
 * Reset on the same list, so the three share it as state. Separately, it builds blur and composite
 * materials lazily from the assigned shaders and offers a four-tap blur step that writes from one
 * render texture into another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OutLine : MonoBehaviour
{
	public int Iterations = 3; //模糊反复
	public float Spread = 0.7f;
	public Color outterColor = new Color(0.133f, 1f, 0f, 1f);

	public Camera outterLineCamera;
	public Shader compositeShader;
	public Shader blurShader;
	public Shader cutoffShader;
	private Material m_CompositeMaterial;
	private Material m_BlurMaterial;
	private Material m_CutoffMaterial;
	private RenderTexture rt;
	private string currentWeaponID;
	public AnimationCurve myCurve;
	/// <summary>
	/// Animation phase in the 0..1 range of myCurve; Update advances it and wraps it back to zero.
	/// </summary>
	private float elapsedTime;
	private Color otherLightRimColor = new Color(0.3137255f, 0.627451f, 1f, 1f);
	/// <summary>
	/// Shared materials taken from the weapon's renderers, so any shader or colour change here
	/// reaches every object using those material assets.
	/// </summary>
	private List<Material> otherMaterials = new List<Material>();
	private long currentWeaponState = -1;
	protected Material CompositeMaterial
	{
		// Created on first access and marked DontSave so the runtime material is not saved with
		// the scene; OnDestroy releases it.
		get
		{
			if (m_CompositeMaterial == null)
			{
				m_CompositeMaterial = new Material(compositeShader);
				m_CompositeMaterial.hideFlags = HideFlags.DontSave;
			}
			return m_CompositeMaterial;
		}
	}
	protected Material BlurMaterial
	{
		get
		{
			if (m_BlurMaterial == null)
			{
				m_BlurMaterial = new Material(blurShader);
				m_BlurMaterial.hideFlags = HideFlags.DontSave;
			}
			return m_BlurMaterial;
		}
	}
	protected Material CutoffMaterial
	{
		get
		{
			if (m_CutoffMaterial == null)
			{
				m_CutoffMaterial = new Material(cutoffShader);
				m_CutoffMaterial.hideFlags = HideFlags.DontSave;
			}
			return m_CutoffMaterial;
		}
	}
	private Material outterLineAddMaterial;
	public Material OutterLineAddMaterial
	{
		get
		{
			if (outterLineAddMaterial == null)
			{
				outterLineAddMaterial = new Material(Shader.Find("Hidden/OutterLineAdd"));
				outterLineAddMaterial.shader.hideFlags = HideFlags.DontSave;
				outterLineAddMaterial.hideFlags = HideFlags.DontSave;
			}
			return outterLineAddMaterial;

		}
	}

	static string src = @"Shader ""Hidden/OutterLineAdd"" {
Properties {
	_MainTex ("""", 2D) = ""white"" {}
	_Color(""MainColor"",Color)=(1,1,1,1)
}
Category {
	ZTest Always Cull Off ZWrite Off Fog { Mode Off }
	Blend SrcAlpha OneMinusSrcAlpha
	SubShader {
		Pass {
			SetTexture [_MainTex] {constantColor [_Color] combine constant * texture}
		}
	}
}
Fallback off
}";


	
	/// <summary>
	/// The tap offset grows with the pass number, so repeated passes spread the blur further: with
	/// Spread 0.7, pass 0 uses 0.5 and pass 2 uses 0.5 + 2 × 0.7 = 1.9 in all four diagonal
	/// directions.
	/// </summary>
	public void FourTapCone (RenderTexture source, RenderTexture dest, int iteration)
	{
		float off = 0.5f + iteration * Spread;
		Vector2[] offsets = new Vector2[4]
		{
			new Vector2 (off, off),
			new Vector2 (-off, off),
			new Vector2 (off, -off),
			new Vector2 (-off, -off)
		};
		Graphics.BlitMultiTap(source, dest, BlurMaterial, offsets);
	}

	public void InitOtherLight()
	{
		long newWeaponState = PlayerDataManager.GetWeaponState(MenuUIManager.Instance.currentWeaponID);
		// Same weapon but a changed state value also forces a rescan, because a state change may
		// alter the weapon's materials.
		bool weaponChangeState = MenuUIManager.Instance.currentWeaponID == currentWeaponID && currentWeaponState != newWeaponState;
		// Without a change the cached list is reused and only the light shader is applied again,
		// which is what happens when the component is re-enabled on the same weapon.
		if (MenuUIManager.Instance.currentWeaponID != currentWeaponID || weaponChangeState)
		{
			currentWeaponID = MenuUIManager.Instance.currentWeaponID;
			currentWeaponState = PlayerDataManager.GetWeaponState(currentWeaponID);
			otherMaterials.Clear();
			// Passing true includes renderers on inactive children.
			Renderer[] renderers = MenuUIManager.Instance.weaponObject.GetComponentsInChildren<Renderer>(true);

			for (int i = 0; i < renderers.Length; i++)
			{
				Material material = renderers[i].sharedMaterial;
				// Only materials whose shader name contains "Diffuse" are collected; these are the
				// ones Reset later returns to "Mobile/Diffuse".
				if (material.shader.name.Contains("Diffuse"))
				{
					otherMaterials.Add(material);
				}
			}

		}

		Shader lightShader = Shader.Find("Custom/LightShader1");
		for (int i = 0; i < otherMaterials.Count; i++)
		{
			otherMaterials[i].shader = lightShader;
		}
	}
	void OnDestroy()
	{
		if (rt != null)
		{
			DestroyImmediate(rt);
			rt = null;
		}
		if (m_CompositeMaterial != null)
		{
			DestroyImmediate(m_CompositeMaterial);
		}
		if (m_BlurMaterial != null)
		{
			DestroyImmediate(m_BlurMaterial);
		}
		if (outterLineAddMaterial != null)
		{
			DestroyImmediate(outterLineAddMaterial);
		}
	}
	private void OnDisable()
	{
		Reset();
	}

	private void OnEnable()
	{
		InitOtherLight();
	}

	public void Reset()
	{
		Shader normalShader = Shader.Find("Mobile/Diffuse");
		for (int i = 0; i < otherMaterials.Count; i++)
		{
			otherMaterials[i].shader = normalShader;
		}
	}


	void Start()
	{}  

	void Update()
	{
		// At 0.4 per second one cycle of the curve lasts about 2.5 seconds.
		elapsedTime += Time.deltaTime * 0.4f;
		myCurve.Evaluate(elapsedTime);
		// Wrapping to zero once past 1 keeps the phase inside the curve's 0..1 range.
		if (elapsedTime > 1)
		{
			elapsedTime = 0;
		}
		otherLightRimColor.a = myCurve.Evaluate(elapsedTime);
		for (int i = 0; i < otherMaterials.Count; i++)
		{
			otherMaterials[i].SetColor("_RimColor",otherLightRimColor);
		}

	}

}
