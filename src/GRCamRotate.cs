using UnityEngine;

public class GRCamRotate : MonoBehaviour {
	
	// Update is called once per frame
	void Update ()
    {
        // Turns 0.3 degrees per frame, so the speed depends on frame rate: 60 fps gives 18 degrees
        // per second.
        transform.Rotate(Vector3.up * 0.3f);
    }
}
