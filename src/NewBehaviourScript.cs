/*
 * Editor aid that draws a small yellow sphere at the centre of the main camera's view when
 * selected.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
	public NewBehaviourScript()
	{
	}

	private void OnDrawGizmosSelected()
	{
		Vector3 viewCentre = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, Camera.main.nearClipPlane));
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(viewCentre, 0.1f);
	}
}
