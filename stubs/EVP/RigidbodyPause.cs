// Stand-in for the vehicle-physics asset's RigidbodyPause: freezes its body and gives the velocities back.
using UnityEngine;

namespace EVP
{
    public class RigidbodyPause : MonoBehaviour
    {
        bool paused;
        Vector3 velocity, angularVelocity;

        public bool pause
        {
            get { return paused; }
            set
            {
                if (paused == value) return;
                paused = value;
                Rigidbody body = GetComponent<Rigidbody>();
                if (paused)
                {
                    velocity = body.velocity;
                    angularVelocity = body.angularVelocity;
                    body.velocity = body.angularVelocity = Vector3.zero;
                }
                else
                {
                    body.velocity = velocity;
                    body.angularVelocity = angularVelocity;
                }
                body.isKinematic = paused;
            }
        }
    }
}
