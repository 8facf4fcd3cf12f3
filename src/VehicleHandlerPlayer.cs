/*
 * Handles the player car's per-frame bookkeeping and contact events. Each frame it reports
 * speed-based fuel use and the squared distance to the enemy to UiManager. Collisions with the
 * enemy apply damage through the enemy's VehicleHandlerEnemy, and package triggers hand the car to
 * ObjectCollect. Entering water starts a half-second timer, after which the car is frozen and
 * paused if it is still in the water. FncRespawnVehicle restores the start pose captured in Awake,
 * FncResetVehicle only lifts and uprights the car where it stands, and both clear the pause flag
 * set by StopVehicle.
 */
using UnityEngine;

public class VehicleHandlerPlayer : MonoBehaviour {

    #region Variables.
    #region Public.
    public Transform CameraPos;
    public float FuelUsageSpeed = 2;
    public float CurVehSpeed;
    #endregion

    #region Private.
    private Transform mTransform, enemy, vehiclePackagePos;
    private Rigidbody mRigidBody;
    private Vector3 mStartPos;
    private Quaternion mStartRot;
    private bool isInWater;
    private float rbVelocityMagnitude;
    private UiManager uiManagerScript;
    private float timerStopVehicleDrown;
    #endregion
    #endregion

    #region Mono Functions.
    void Awake ()
    {
        mTransform = transform;
        mStartPos = mTransform.position;
        mStartRot = mTransform.rotation;
        vehiclePackagePos = transform.Find("PackagePosition");
        mRigidBody = GetComponent<Rigidbody>();
	}

    void Start()
    {
        // Needs an object tagged VehicleEnemy in the scene; CalculateDistFromEnemy reads it every
        // frame.
        enemy = GameObject.FindGameObjectWithTag(Tags.VehicleEnemy).transform;
        uiManagerScript = UiManager.Instance;
    }

    void Update()
    {
        rbVelocityMagnitude = mRigidBody.velocity.magnitude;

        if(ScManager.Instance.IsNitroOn)
        {
            // With nitro on, one tenth of the speed is reported: 20 units per second sends 2.
            uiManagerScript.FncUpdateFuel(rbVelocityMagnitude * 0.1f, FuelUsageSpeed);
        }
        else
        {
            uiManagerScript.FncUpdateFuel(rbVelocityMagnitude, FuelUsageSpeed);
        }

        CustomTimer();
        CalculateDistFromEnemy();
    }
    #endregion

    #region Core Functions.
    void CalculateDistFromEnemy()
    {
        Vector3 distVector = mTransform.position - enemy.position;
        float sqrDist = distVector.sqrMagnitude;

        // The value sent is squared: an enemy 30 units away gives 900.
        UiManager.Instance.FncUpdateDist(sqrDist);
    }
    #endregion

    #region Detection Functions.
    void OnCollisionEnter(Collision col)
    {
        // The tag may sit on the hit object or its root, but VehicleHandlerEnemy is looked up on
        // the hit object itself, which also needs a Rigidbody.
        if(col.gameObject.CompareTag(Tags.VehicleEnemy) || col.gameObject.transform.root.CompareTag(Tags.VehicleEnemy))
        {
            // Damage force is the gap between the two speeds: enemy at 12 and player at 20 gives
            // 8, and equal speeds deal no damage.
            float collisionForce = Mathf.Abs(col.rigidbody.velocity.magnitude - mRigidBody.velocity.magnitude);
            col.gameObject.GetComponent<VehicleHandlerEnemy>().FncApplyDamage(collisionForce);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag(Tags.Package))
        {
            ObjectCollect objectCollectScript = col.GetComponent<ObjectCollect>();

            // A package is handed over only when it is neither collected nor delivered.
            if(!objectCollectScript.IsCollected && !objectCollectScript.IsDelivered)
            {
                col.GetComponent<ObjectCollect>().FncObjectCollected(mTransform, vehiclePackagePos, mRigidBody);
            }
        }

        if(col.CompareTag(Tags.Water))
        {
            isInWater = true;
            // Re-entering water restarts the half-second countdown; leaving before it ends clears
            // isInWater, so StopVehicle then does nothing.
            timerStopVehicleDrown = 0.5f;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag(Tags.Water))
        {
            isInWater = false;
        }
    }
    #endregion

    #region Helper Functions.
    public void FncRespawnVehicle()
    {
        mRigidBody.velocity = new Vector3(0, 0, 0);
        mRigidBody.angularVelocity = new Vector3(0, 0, 0);
        mTransform.position = mStartPos;
        mTransform.rotation = mStartRot;

        // The camera is placed 5 units above the respawn point and 10 units along world +z from
        // it.
        GameObject.FindGameObjectWithTag(Tags.MainCamera).transform.position = mTransform.position + new Vector3(0f, 5f, 10f);

        GetComponent<EVP.RigidbodyPause>().pause = false;
    }

    public void FncResetVehicle()
    {
        mRigidBody.velocity = new Vector3(0, 0, 0);
        mRigidBody.angularVelocity = new Vector3(0, 0, 0);
        // Lifts the car 1 unit and keeps only its yaw, clearing pitch and roll so a flipped car
        // sits upright in place.
        mTransform.position = mTransform.position + new Vector3(0, 1f, 0);

        mTransform.rotation = Quaternion.Euler(0, mTransform.rotation.eulerAngles.y, 0);

        GetComponent<EVP.RigidbodyPause>().pause = false;
    }

    void StopVehicle()
    {
        if (isInWater)
        {
            mRigidBody.velocity = new Vector3(0, 0, 0);
            mRigidBody.angularVelocity = new Vector3(0, 0, 0);
            GetComponent<EVP.RigidbodyPause>().pause = true;
            UiManager.Instance.FncPlayerFellInWater(true);
        }
    }

    /// <summary>
    /// Counts down by frame time only while the timer is positive, and fires StopVehicle once when
    /// it reaches zero.
    /// </summary>
    void CustomTimer()
    {
        if(timerStopVehicleDrown > 0)
        {
            timerStopVehicleDrown -= Time.deltaTime;
            if(timerStopVehicleDrown <= 0)
            {
                timerStopVehicleDrown = 0;
                StopVehicle();
            }
        }
    }
    #endregion
}
