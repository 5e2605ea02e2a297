/*
 * Attaches a skinned hand model to a weapon. Init loads the hand, sets its infrared shader mode
 * and finds its SkinnedMeshRenderer; it runs from Awake with a fixed Resources path.
 * AttachToWeapon then shows the hand and rebinds its bones to same-named transforms inside the
 * weapon.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hand : MonoBehaviour {
	public GameObject mHand;
	private SkinnedMeshRenderer mSkinnedMeshRenderer;
    private bool bIsShow = true;
	private string ModelPath = "NeedRecord/Weapon/juji_hand";
	
	public void AttachToWeapon (GameObject weapon)
	{
		if(weapon != null)
		{
			mHand.SetActiveRecursively(true);
			mSkinnedMeshRenderer.enabled = true;
			bIsShow = true;
			RebuildWeaponBonesToRenderer (mSkinnedMeshRenderer, weapon);
		}
	}
	
	void Awake()
	{
		Init(ModelPath);
	}
	
	public void Init(string handPath)
	{
		// A hand assigned in the inspector is used as it is; only a missing one is loaded and
		// instantiated from the given Resources path.
		if (mHand == null)
		{
			mHand = Instantiate(Resources.Load(handPath)) as GameObject;
		}
		
		InfraredManager infraredManager = mHand.GetComponent<InfraredManager>();
		if (infraredManager == null)
			infraredManager = mHand.AddComponent<InfraredManager>();
        infraredManager.mCurrentShader = InfraredManager.ShaderType.Environment;
		mSkinnedMeshRenderer = mHand.GetComponent<SkinnedMeshRenderer>();
		
		if(mSkinnedMeshRenderer == null)
		{
			mSkinnedMeshRenderer = mHand.GetComponentInChildren<SkinnedMeshRenderer>();
		}
	}
	
	private bool RebuildWeaponBonesToRenderer (SkinnedMeshRenderer renderer, GameObject newWeapon)
	{
		List<Transform> newBones = new List<Transform>();
		// Each bone is looked up by name inside the weapon. The rebuild counts as successful only
		// when every bone finds a match, so a partial mapping never replaces the renderer's bones.
		foreach (Transform trans in renderer.bones)
        {
            string name = trans.name;
            GameObject go = TranformUtil.FindChildGameObject(newWeapon, name);
            if (go != null)
                newBones.Add(go.transform);
        }

		bool bRebuildSuccessful = newBones.Count == renderer.bones.Length;
		if (bRebuildSuccessful)
		{
			renderer.bones = newBones.ToArray ();
		}
        return bRebuildSuccessful;
	}
	
	public void SetVisual(bool bShow)
	{
		mSkinnedMeshRenderer.enabled = bShow;
	}
}
