using UnityEngine;

public class UIRation : MonoBehaviour {

    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Turns clockwise at 40 degrees per second, independent of frame rate.
        transform.Rotate(-Vector3.forward * 40 * Time.deltaTime);
    }
}
