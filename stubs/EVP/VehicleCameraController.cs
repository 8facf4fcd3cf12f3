// Stand-in for the vehicle-physics asset's VehicleCameraController: follows its target from one of two views.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
        public Vector3 View1 = new Vector3(0f, 3f, -8f);
        public Vector3 View2 = new Vector3(0f, 1.5f, 0.5f);

        int view = 1;

        public void FncChangeCameraPos(int cameraPos) { view = cameraPos; }

        void LateUpdate()
        {
            if (!target) return;
            transform.position = target.position + target.rotation * (view == 1 ? View1 : View2);
            transform.rotation = target.rotation;
        }
    }
}
