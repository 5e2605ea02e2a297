/*
 * Each time it is enabled, hides this object and its children when the performance level is Low or
 * any level ordered below it.
 */
using UnityEngine;

public class DisableUI : MonoBehaviour {
	
	// Use this for initialization
	void OnEnable () {
		if(Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel () <= PerformanceManager.PerformanceLevel.Low)
			gameObject.SetActiveRecursively(false);
	}
}
