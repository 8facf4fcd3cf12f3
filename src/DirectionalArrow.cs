/*
 * Points a child arrow mesh level toward a target and keeps it floating above the player vehicle.
 * Start takes the player and the enemy vehicle from ScManager as the first target; Update turns
 * toward the target and shows the mesh only while a target exists, and LateUpdate then moves the
 * arrow over the player. FncFindTarget can swap the target at runtime.
 */
using UnityEngine;

public class DirectionalArrow : MonoBehaviour
{
    public Transform Target;
    GameObject player;

    GameObject directionalArrowMesh;

    Transform mTransform;
    Transform target;

    public float StraightDirArrowHeight = 3f;

    private void Awake()
    {
        mTransform = transform;
    }

    // Use this for initialization
    void Start()
    {
        player = ScManager.Instance.VehiclePlayer;

        // Expects the arrow mesh to be the first child; Start fails if there is none.
        directionalArrowMesh = mTransform.GetChild(0).gameObject;

        Target = ScManager.Instance.VehicleEnemy.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (Target)
        {
            LookAtTarget(Target);

            directionalArrowMesh.SetActive(true);
        }
        else
        {
            directionalArrowMesh.SetActive(false);
        }
    }

    void LateUpdate()
    {
        if (Target)
        {
            MoveWithPlayer();
        }
    }

    void LookAtTarget(Transform curTarget)
    {
        target = curTarget;
        // Using the arrow's own height makes LookAt only turn about the vertical axis, so the
        // arrow never tilts toward the target.
        Vector3 targetPosition = new Vector3(target.transform.position.x, mTransform.position.y, target.transform.position.z);
        mTransform.LookAt(targetPosition);
    }

    void MoveWithPlayer()
    {
        if (player)
        {
            if (player.activeInHierarchy)
            {
                // With the default height of 3, the arrow sits 3 units above the player's pivot.
                mTransform.position = player.transform.position + new Vector3(0, StraightDirArrowHeight, 0);
            }
            else
            {
                // An inactive player parks the arrow at a fixed distant point instead of hiding
                // the mesh.
                mTransform.position = new Vector3(1000, -1000, 1000);
            }
        }
    }

    Transform FindClosestTarget()
    {
        return null;
    }

    void DoSmoothFollow()
    {
    }

    public void FncFindTarget(GameObject newtarget)
    {
        Target = newtarget.transform;
    }

}
