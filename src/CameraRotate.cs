using UnityEngine;

public class CameraRotate : MonoBehaviour {

    public GameObject Target;
    public float SpeedMod = 10.0f;//a speed modifier

    private Vector3 point;

    void Start()
    {
        // Read once, so later target movement is not followed.
        point = Target.transform.position;//get target's coords
        transform.LookAt(point);//makes the camera look to it
    }


    void Update()
    {
        // Turns SpeedMod degrees per second around world up; 10 gives one lap per 36 s.
        transform.RotateAround(point, new Vector3(0.0f, 1.0f, 0.0f), Time.deltaTime * SpeedMod);
    }
}
