/*
 * Builds a smooth camera path from an ordered list of LookNode objects. InitCurve gives each node
 * a time from 0 to 1 by its share of the distance walked along the nodes. It then builds nine
 * AnimationCurves: position x, y and z, pitch, yaw and four per-node angles. Evaluate samples
 * those curves at a normalized time, so InitCurve must run before either Evaluate overload.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraPath : MonoBehaviour
{
	public float PathLength
	{
		get
		{
			return this.pathLength;
		}
		private set
		{
			this.pathLength = value;
		}
	}

	public void Evaluate(float time, ref Vector3 position, ref Quaternion rotation)
	{
		position.x = this.curves[0].Evaluate(time);
		position.y = this.curves[1].Evaluate(time);
		position.z = this.curves[2].Evaluate(time);
		Vector3 euler = Vector3.zero;
		euler.x = this.curves[3].Evaluate(time);
		euler.y = this.curves[4].Evaluate(time);
		// Roll stays zero, because only pitch and yaw from the curves feed the rotation.
		rotation = Quaternion.Euler(euler);
	}

	/// <summary>
	/// angles must have room for at least four entries, which receive LeftAngle, RightAngle,
	/// UpAngle and DownAngle at the given time.
	/// </summary>
	public void Evaluate(float time, ref Vector3 position, ref Quaternion rotation, ref float[] angles)
	{
		position.x = this.curves[0].Evaluate(time);
		position.y = this.curves[1].Evaluate(time);
		position.z = this.curves[2].Evaluate(time);
		Vector3 euler = Vector3.zero;
		euler.x = this.curves[3].Evaluate(time);
		euler.y = this.curves[4].Evaluate(time);
		rotation = Quaternion.Euler(euler);
		angles[0] = this.curves[5].Evaluate(time);
		angles[1] = this.curves[6].Evaluate(time);
		angles[2] = this.curves[7].Evaluate(time);
		angles[3] = this.curves[8].Evaluate(time);
	}

	public void InitCurve(bool wrapYaw)
	{
		float totalLength = 0f;
		// Times are cumulative distances: nodes 3 apart and then 1 apart get 0, 3 and 4, which the
		// loop below scales to 0, 0.75 and 1.
		for (int i = 1; i < this.lookNodes.Count; i++)
		{
			Vector3 offset = this.lookNodes[i].transform.position - this.lookNodes[i - 1].transform.position;
			totalLength += offset.magnitude;
			this.lookNodes[i].time = totalLength;
		}
		// The first node is set here because both loops start at index 1.
		this.lookNodes[0].time = 0f;
		for (int i = 1; i < this.lookNodes.Count; i++)
		{
			this.lookNodes[i].time /= totalLength;
		}
		this.PathLength = totalLength;
		this.curves = null;
		this.curves = new AnimationCurve[9];
		for (int j = 0; j < 9; j++)
		{
			this.SetCurveKeys(j, wrapYaw);
		}
	}

	private void SetCurveKeys(int curveIndex, bool wrapYaw)
	{
		AnimationCurve animationCurve = new AnimationCurve();
		for (int i = 0; i < this.lookNodes.Count; i++)
		{
			switch (curveIndex)
			{
			case 0:
				animationCurve.AddKey(this.lookNodes[i].time, this.lookNodes[i].transform.position.x);
				break;
			case 1:
				animationCurve.AddKey(this.lookNodes[i].time, this.lookNodes[i].transform.position.y);
				break;
			case 2:
				animationCurve.AddKey(this.lookNodes[i].time, this.lookNodes[i].transform.position.z);
				break;
			case 3:
				// Pitch is always wrapped: raw 355 and 5 would interpolate through 180, upside down.
				animationCurve.AddKey(this.lookNodes[i].time, MathUtil.WrapDegrees(this.lookNodes[i].transform.eulerAngles.x));
				break;
			case 4:
				// Without wrapping, yaw keeps the raw eulerAngles.y value that Unity reports,
				// which lies in 0..360.
				if (wrapYaw)
				{
					animationCurve.AddKey(this.lookNodes[i].time, MathUtil.WrapDegrees(this.lookNodes[i].transform.eulerAngles.y));
				}
				else
				{
					animationCurve.AddKey(this.lookNodes[i].time, this.lookNodes[i].transform.eulerAngles.y);
				}
				break;
			case 5:
				animationCurve.AddKey(this.lookNodes[i].time, this.lookNodes[i].LeftAngle);
				break;
			case 6:
				animationCurve.AddKey(this.lookNodes[i].time, this.lookNodes[i].RightAngle);
				break;
			case 7:
				animationCurve.AddKey(this.lookNodes[i].time, this.lookNodes[i].UpAngle);
				break;
			case 8:
				animationCurve.AddKey(this.lookNodes[i].time, this.lookNodes[i].DownAngle);
				break;
			}
		}
		// Each key's tangents are smoothed so the curve segments join without sudden turns at the
		// nodes.
		for (int j = 0; j < this.lookNodes.Count; j++)
		{
			animationCurve.SmoothTangents(j, 0f);
		}
		this.curves[curveIndex] = animationCurve;
	}

	[SerializeField]
	private List<LookNode> lookNodes = new List<LookNode>();

	private AnimationCurve[] curves;

	private float pathLength;
}
