/*
 * Caches the object's SkinnedMeshRenderer on Start, and Update does nothing.
 */
using UnityEngine;

public class BoneTest : MonoBehaviour
{
	private void Start()
	{
		this.skinnedMeshRenderer = base.GetComponent<SkinnedMeshRenderer>();
	}

	private void Update()
	{
	}

	private SkinnedMeshRenderer skinnedMeshRenderer;
}
