using UnityEngine;

/// <summary>
/// Pulses rate from 1 down toward 0.1 and back while the luck ammo is shown.
/// </summary>
public class SnipUIAmmoShake : MonoBehaviour
{
		public SnipUIManager snipUIManager;
		private float speed;
	
		private float rate;
		// Use this for initialization
		void Start ()
		{
				speed = 0;
				rate = 1;
		}
		
		// Update is called once per frame
		void Update ()
		{
				// A cycle starts only from rest at full rate, so one cycle completes before the
				// next begins.
				if (rate >= 1 && snipUIManager.showLuckAmmo && speed == 0) {
						speed = -2;
				} else if (rate < 0.1f) {
						speed = 2;
				} else if (rate >= 1) {
						rate = 1;
						speed = 0;
				}
				
				// At a speed of 2 per second, a full dip and return takes roughly 0.9 s.
				rate += speed * Time.deltaTime;
		}
}
