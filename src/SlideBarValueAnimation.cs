/*
 * Once startAnimation is true, Update records the start time and, for duration plus 0.1 seconds,
 * lerps from startValue toward endValue by elapsed time over duration. Mathf.Lerp clamps its
 * fraction, so the extra 0.1 seconds yields endValue.
 */
using UnityEngine;

public class SlideBarValueAnimation : MonoBehaviour
{
		public bool startAnimation;

		public float duration=0.5f;
		// Use this for initialization
		void  Start ()
		{
		}

		public float startValue;
		
		public float endValue;

		private float startAnimationTime;
		// Update is called once per frame
		void  Update ()
		{
				if (startAnimation && startAnimationTime <= 0) {
						startAnimationTime = Time.time;
				}

				if (startAnimation && startAnimationTime + duration + 0.1f > Time.time && duration > 0) {
						float to = Mathf.Lerp (startValue, endValue, (Time.time - startAnimationTime) / duration);
				}
		}
}
