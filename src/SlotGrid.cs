/*
 * Moves this object vertically for a set time. startSlot resets the clock, and each frame Update
 * adds a speedCurve sample to the y position until the time runs out.
 */
using UnityEngine;

public class SlotGrid : MonoBehaviour
{
		private float originalY;
		private const float backDuration=0.5f;
		private float currentBackTime;
		private float currentTime;
		public AnimationCurve speedCurve;
		public float leftTweenTime;

		// Use this for initialization
		void Start ()
		{
				originalY = transform.position.y;
				currentBackTime = 0;
		}		

		public void startSlot (float time)
		{
				leftTweenTime = time;
				currentTime = 0;
				currentBackTime = backDuration;
		}
				// Update is called once per frame
		void Update ()
		{
				// A time of zero or less skips the branch, which also keeps the division below
				// from dividing by zero.
				if (leftTweenTime > currentTime) {					
						// With a time of 2 and 0.5 seconds elapsed, the curve is sampled at 0.25.
						// The sample is added as a per-frame step, not scaled by deltaTime.
						float deltaY = speedCurve.Evaluate (currentTime / leftTweenTime);
			
						transform.position = new Vector3 (transform.position.x, transform.position.y + deltaY, transform.position.z);
						currentTime += Time.deltaTime;
				} else if (currentBackTime > 0) {
			
				}
		}
}
