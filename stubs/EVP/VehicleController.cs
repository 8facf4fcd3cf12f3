// Stand-in for the vehicle-physics asset's VehicleController: drives its body from the touch axes.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float TopSpeed = 20f;
        public float Acceleration = 5f;
        public float TurnRate = 60f;

        // The asset's wheels hold a car that is no longer driven; this plain body has no friction, so it stops here.
        void OnDisable()
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        void FixedUpdate()
        {
            RigidbodyPause pauser = GetComponent<RigidbodyPause>();
            if (TouchInputManager.Instance == null || (pauser && pauser.pause)) return;
            float throttle = TouchInputManager.Instance.GetAxis(Names.Vertical);
            float steer = TouchInputManager.Instance.GetAxis(Names.Horizontal);
            float handbrake = TouchInputManager.Instance.GetAxis(Names.Handbrake);

            Rigidbody body = GetComponent<Rigidbody>();
            float speed = Vector3.Dot(body.velocity, transform.forward);
            float target = handbrake > 0f ? 0f : throttle * TopSpeed;
            speed = Mathf.MoveTowards(speed, target, Acceleration * Time.deltaTime);
            // Steering turns the car only while it moves, backwards the other way round.
            if (Mathf.Abs(speed) > 0.1f)
                transform.Rotate(Vector3.up, steer * TurnRate * Time.deltaTime * (speed > 0f ? 1f : -1f));
            body.velocity = transform.forward * speed;
        }
    }
}
