/*
 * Forces the object onto layer 0, Unity's Default layer, at Start and each time it is enabled.
 */
using UnityEngine;

public class ChangeLayer : MonoBehaviour
{
	private void OnEnable()
	{
		if (base.gameObject.layer != 0)
		{
			base.gameObject.layer = 0;
		}
	}

	private void Start()
	{
		if (base.gameObject.layer != 0)
		{
			base.gameObject.layer = 0;
		}
	}

	private void Update()
	{
	}
}
