/*
 * Gives the rigidbody one random push each time the object is enabled. OnEnable sets a flag, and
 * the next Update clears it, makes the body non-kinematic and adds one force and one torque.
 * OnDisable zeroes the velocity and makes the body kinematic again, so the next enable starts from
 * rest.
 */
using System;
using UnityEngine;

public class BulletsForces : MonoBehaviour
{
	private void OnDisable()
	{
		base.GetComponent<Rigidbody>().velocity = Vector3.zero;
		base.GetComponent<Rigidbody>().isKinematic = true;
	}

	private void OnEnable()
	{
		this.pendingLaunch = true;
	}

	private void Update()
	{
		if (this.pendingLaunch)
		{
			this.pendingLaunch = false;
			base.GetComponent<Rigidbody>().isKinematic = false;
			// Each component is drawn uniformly from value ± deviation, so with the defaults x
			// falls in 100..300 and z in -50..50. Relative force uses the body's local axes, while
			// AddForce uses world axes.
			if (this.relativeForce)
			{
				base.GetComponent<Rigidbody>().AddRelativeForce(UnityEngine.Random.Range(this.x - this.xDeviation, this.x + this.xDeviation), UnityEngine.Random.Range(this.y - this.yDeviation, this.y + this.yDeviation), UnityEngine.Random.Range(this.z - this.zDeviation, this.z + this.zDeviation));
			}
			else
			{
				base.GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(this.x - this.xDeviation, this.x + this.xDeviation), UnityEngine.Random.Range(this.y - this.yDeviation, this.y + this.yDeviation), UnityEngine.Random.Range(this.z - this.zDeviation, this.z + this.zDeviation));
			}
			if (this.relativeTorque)
			{
				// Torque is scaled after sampling: the default xRot of 100 ± 100 gives 0..200, and
				// times torqueScale 100 that is 0..20000.
				base.GetComponent<Rigidbody>().AddRelativeTorque(UnityEngine.Random.Range(this.xRot - this.xRotDeviation, this.xRot + this.xRotDeviation) * this.torqueScale, UnityEngine.Random.Range(this.yRot - this.yRotDeviation, this.yRot + this.yRotDeviation) * this.torqueScale, UnityEngine.Random.Range(this.zRot - this.zRotDeviation, this.zRot + this.zRotDeviation) * this.torqueScale);
			}
			else
			{
				base.GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.Range(this.xRot - this.xRotDeviation, this.xRot + this.xRotDeviation) * this.torqueScale, UnityEngine.Random.Range(this.yRot - this.yRotDeviation, this.yRot + this.yRotDeviation) * this.torqueScale, UnityEngine.Random.Range(this.zRot - this.zRotDeviation, this.zRot + this.zRotDeviation) * this.torqueScale);
			}
		}
	}

	public bool relativeForce = true;

	public float x = 200f;

	public float xDeviation = 100f;

	public float y = 50f;

	public float yDeviation = 100f;

	public float z;

	public float zDeviation = 50f;

	public bool relativeTorque = true;

	public float torqueScale = 100f;

	public float xRot = 100f;

	public float xRotDeviation = 100f;

	public float yRot = 100f;

	public float yRotDeviation = 100f;

	public float zRot;

	public float zRotDeviation;

	private bool pendingLaunch;
}
