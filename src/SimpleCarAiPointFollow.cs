/*
 * Drives an AI car along a graph of path points. Each point lists linked points, and the car heads
 * for a current target while holding a randomly chosen linked point as the next one. On each
 * physics step, a Moving car that is not flagged IsPlayerNear runs raycast sensors, wheel spin and
 * brake lights first. Then, if PathPoint is set, it steers toward the target, advances the target
 * and sets its velocity, and last it runs the brake, reverse and horn timers. IsBraking and
 * IsReversing link these stages: the sensors set braking, the timer turns a long brake into a
 * timed reverse, and Move picks its speed branch from both flags. FncEnable supplies the start
 * point, and FncResetVehicle clears the path and deactivates the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimpleCarAiPointFollow : MonoBehaviour
{
    #region Variables.

    #region Public.
    /// <summary>
    /// Only Moving runs the FixedUpdate logic; any other value leaves the car untouched by this
    /// script.
    /// </summary>
    public VehicleTypes VehicleType;
    /// <summary>
    /// Starting path point; it must carry an AiPathPoints component whose LinkedPathPoints supply
    /// the following targets. When null, sensors, wheels and timers still run but no steering or
    /// movement happens.
    /// </summary>
    public Transform PathPoint;
    public EndPointDecision FinalPointDecision;

    /// <summary>
    /// Set by DrawSensors when a front straight ray hits an object tagged Player; while set,
    /// DrawSensors forces IsBraking on.
    /// </summary>
    public bool IsNearPlayer;
    /// <summary>
    /// Not set anywhere in this class except cleared in FncResetVehicle; while true, FixedUpdate
    /// zeroes both velocities instead of driving.
    /// </summary>
    public bool IsPlayerNear;

    public VehicleSensors SensorsData;

    /// <summary>
    /// Visual wheel transforms spun by RotateWheels; every entry must be assigned.
    /// </summary>
    public Transform[] Wheels;
    public WheelCollider[] WheelColliders;
    public AudioClip HornSound;
    public Renderer BrakeLightsMesh;
    public Material BrakeOffLight, BrakeOnLight;
    /// <summary>
    /// Signed speed applied directly as the velocity magnitude along the car's forward axis; it
    /// goes negative while reversing, and its sign picks the wheel spin direction.
    /// </summary>
    public float CurSpeed;
    /// <summary>
    /// Braking comes from the sensors each step; reversing is entered only from BrakeReverseTimer
    /// after a long brake.
    /// </summary>
    public bool IsBraking, IsReversing;
    #endregion

    #region Private.
    private GameObject player;
    [SerializeField]
    private Transform curTargetPoint;
    [SerializeField]
    private Transform nextTargetPoint;
    private List<Transform> pathPoints = new List<Transform>();
    /// <summary>
    /// Index into the current target's link list for the point that becomes the target next.
    /// </summary>
    private int nextPathPoint = 1;
    private Transform mTransform;
    private Rigidbody rigidBody;
    private AudioSource audioSource;
    public bool isGrounded;
    private WheelCollider wheelCollider;
    private bool reverseLooping;
    /// <summary>
    /// brakeTimer and reverseTimer count seconds of an unbroken brake or reverse; nextHornTime is
    /// the Time.time after which the horn may sound again; distToGround is half the height of the
    /// Trigger child's collider bounds.
    /// </summary>
    private float brakeTimer, reverseTimer, distToGround, nextHornTime;
    /// <summary>
    /// The layer masks are built in Start and combined with AND for every sensor ray.
    /// </summary>
    private int curPathPoint, layerMask1, layerMask2;
    #endregion

    #region Helper Variables.
    private EVP.VehicleController m_vehicle;
    private EVP.RigidbodyPause rigidbodyPauseScript;
    public bool IsShowRotation;
    /// <summary>
    /// Scratch vectors flattened to y = 0, so height differences between the car and the points do
    /// not affect distances or directions.
    /// </summary>
    private Vector3 transPosXZ, targetPointPosXZ, nextTargetPointPosXZ, dirToPathPoint, dirFromAtoB;
    private float dotVehicleDir, dotFromAtoB;
    private int sensorFlag;
    private bool isMidSensor, isRightSensor, isLeftSensor;
    #endregion

    #region Constants.
    //General.
    public float Acceleration = 0.2f;
    public float MaxSpeed = 0.4f;
    public float WheelRotateSpeed = 10f;
    public float ExtraForce = 0;
    public float TurnSpeed = 5f;
    /// <summary>
    /// XZ distance at which the current target counts as reached.
    /// </summary>
    public float DistFromTargetPoint = 3f;
    /// <summary>
    /// Within this XZ distance of the target, the car slows to 0.3 × MaxSpeed before a sharp turn.
    /// </summary>
    public float TargetDetectDist = 5f;
    public float VehicleHideDist = 150f;
    private float steerChangeRate = 1f;
    public float throttleChangeRate = 3f;
    public float ObstacleAvoidSpeed = 10f;

    //Sensors.
    public WheelRotateAxis WheelAxis;
    /// <summary>
    /// Seconds of continuous braking before the car switches to reversing.
    /// </summary>
    public float BrakeTimePeriod = 3f;
    /// <summary>
    /// Seconds spent reversing before both flags clear.
    /// </summary>
    public float ReverseTimePeriod = 3f;
    /// <summary>
    /// Minimum seconds between horn sounds.
    /// </summary>
    public float HornCoolTime = 3f;
    #endregion

    //Helper Variables.
    private float m_targetSteer = 0f;
    private float m_nextSteerTime = 0;
    private float m_targetThrottle = 0f;
    private float m_targetBrake = 0f;
    private float m_nextThrottleTime = 0;
    #endregion

    #region Mono Functions.
    private void Awake()
    {
        mTransform = transform;
        rigidBody = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
        rigidbodyPauseScript = GetComponent<EVP.RigidbodyPause>();
    }

    /// <summary>
    /// Runs on every enable. It re-fetches the pause component if Awake found none, since
    /// BrakeReverseTimer plays the horn only when that component exists.
    /// </summary>
    private void OnEnable()
    {
        //Get Vehicle Controller.
        m_vehicle = GetComponent<EVP.VehicleController>();

        //If the Rigidbody pause script is not cached yet, get it.
        if (!rigidbodyPauseScript)
        {
            rigidbodyPauseScript = GetComponent<EVP.RigidbodyPause>();
        }
    }

    void Start()
    {
        if (!rigidBody)
        {
            rigidBody = GetComponent<Rigidbody>();
        }

        player = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer);

        // Needs a direct child named "Trigger" with a Collider; transform.Find returns null
        // otherwise and this line throws.
        distToGround = transform.Find("Trigger").GetComponent<Collider>().bounds.extents.y;

        if (PathPoint)
        {
            // With no PathPoint yet, the path is loaded later through FncEnable.
            GetPathPoints();
        }

        // Move and GroundTheVehicle read only this first wheel collider's isGrounded, so the car
        // needs at least one WheelCollider in its children.
        wheelCollider = GetComponentInChildren<WheelCollider>();

        // ~(1 << 13) clears only layer 13 and ~(1 << 2) clears only layer 2, Unity's Ignore
        // Raycast layer; ANDed together, sensor rays hit every layer except those two.
        layerMask1 = 1 << 13;
        layerMask1 = ~layerMask1;

        layerMask2 = 1 << 2;
        layerMask2 = ~layerMask2;
    }

    void FixedUpdate()
    {
        if (VehicleType == VehicleTypes.Moving && gameObject.activeInHierarchy)
        {
            if (!IsPlayerNear)
            {
                // Clearing a timer whenever its state is off makes each timer measure only an
                // unbroken run of that state.
                if(!IsBraking) brakeTimer = 0;
                if(!IsReversing) reverseTimer = 0;

                // Sensors run first, so IsBraking is current before Move and BrakeReverseTimer
                // read it.
                DrawSensors();
                RotateWheels();
                BrakingEffect();

                if (PathPoint)
                {
                    // Angular velocity is zeroed each step so physics spin does not fight the
                    // rotation that GetSteerAngle sets directly.
                    rigidBody.angularVelocity = new Vector3(0, 0, 0);
                    GetSteerAngle();
                    PathPointsFollowing();
                    Move();
                }

                BrakeReverseTimer();
            }
            else
            {
                rigidBody.velocity = rigidBody.velocity * 0;
                rigidBody.angularVelocity = rigidBody.angularVelocity * 0;
            }
        }
    }
    #endregion

    #region Core Variables.
    /// <summary>
    /// The current target becomes the start point itself, and the next target is drawn at random
    /// from its links. Random.Range with ints excludes the maximum, so with 3 links the index is 0,
    /// 1 or 2. The start point needs at least one link, or the list access throws.
    /// </summary>
    void GetPathPoints()
    {
        if(PathPoint)
        {
            pathPoints = PathPoint.GetComponent<AiPathPoints>().LinkedPathPoints;
        }

        curPathPoint = 0;
        curTargetPoint = PathPoint;
        nextPathPoint = Random.Range(0, pathPoints.Count);

        nextTargetPoint = pathPoints[nextPathPoint].transform;
    }

    /// <summary>
    /// While moving, turns the body toward the current target around the vertical axis only, since
    /// both points are flattened to y = 0. The slerp factor Time.deltaTime × TurnSpeed is 0.02 × 5
    /// = 0.1 at the default fixed step, so each step closes a tenth of the remaining angle. At
    /// rest, the body eases toward world identity rotation instead.
    /// </summary>
    void GetSteerAngle()
    {
        if(rigidBody.velocity != Vector3.zero)
        {
            transPosXZ = new Vector3(mTransform.position.x, 0, mTransform.position.z);
            targetPointPosXZ = new Vector3(curTargetPoint.position.x, 0, curTargetPoint.position.z);

            Quaternion targetRot = Quaternion.LookRotation(targetPointPosXZ - transPosXZ, Vector3.up);
            rigidBody.rotation = Quaternion.Slerp(mTransform.rotation, targetRot, Time.deltaTime * TurnSpeed);
        }
        else
        {
            Quaternion targetRot = Quaternion.Euler(Vector3.zero);
            rigidBody.rotation = Quaternion.Slerp(mTransform.rotation, targetRot, Time.deltaTime * TurnSpeed);
        }

        if (IsShowRotation)
        {
            print("Transform Rotation: " + mTransform.rotation + " | Rigidbody Rotation: " + rigidBody.rotation);
        }
    }

    /// <summary>
    /// Advances at most one point per step, turning the route into a random walk over the link
    /// graph. Each new target also needs an AiPathPoints component with at least one link.
    /// </summary>
    void PathPointsFollowing()
    {
        transPosXZ = new Vector3(mTransform.position.x, 0, mTransform.position.z);
        targetPointPosXZ = new Vector3(curTargetPoint.position.x, 0, curTargetPoint.position.z);

        // With the default 3: a car at (0, 0, 0) and a target at (2, 5, 2) are 2.83 apart on XZ,
        // so the target counts as reached despite the height gap.
        if (Vector3.Distance(transPosXZ, targetPointPosXZ) <= DistFromTargetPoint)
        {
            curPathPoint = nextPathPoint;
            curTargetPoint = nextTargetPoint;

            nextPathPoint = Random.Range(0, curTargetPoint.GetComponent<AiPathPoints>().LinkedPathPoints.Count);
            nextTargetPoint = curTargetPoint.GetComponent<AiPathPoints>().LinkedPathPoints[nextPathPoint];
        }
    }

    /// <summary>
    /// Sets the rigidbody velocity straight from CurSpeed along the car's forward axis, but only
    /// while the first wheel collider is grounded. CurSpeed moves toward a goal chosen by the
    /// flags: MaxSpeed when cruising, 0.3 × MaxSpeed when misaligned or nearing a sharp corner,
    /// 0.001 while braking, and -0.2 × MaxSpeed while reversing.
    /// </summary>
    void Move()
    {
        GroundTheVehicle();

        if (wheelCollider.isGrounded)
        {

            // Above MaxSpeed, velocity is set to half MaxSpeed and CurSpeed is left unchanged.
            if (CurSpeed <= MaxSpeed)
            {
                if (!IsBraking && !IsReversing)
                {
                    brakeTimer = 0;
                    reverseTimer = 0;

                    transPosXZ = new Vector3(mTransform.position.x, 0, mTransform.position.z);
                    targetPointPosXZ = new Vector3(curTargetPoint.position.x, 0, curTargetPoint.position.z);
                    nextTargetPointPosXZ = new Vector3(nextTargetPoint.position.x, 0, nextTargetPoint.position.z);

                    dirToPathPoint = (targetPointPosXZ - transPosXZ).normalized;                    
                    // A dot above 0.95 means the heading is within about 18 degrees of the
                    // direction to the target.
                    dotVehicleDir = Vector3.Dot(dirToPathPoint, mTransform.forward);

                    dirFromAtoB = (nextTargetPointPosXZ - targetPointPosXZ).normalized;
                    // Compares the next leg's direction with the target point's own forward axis;
                    // a dot below 0.7 (about 46 degrees) counts as a sharp turn ahead.
                    dotFromAtoB = Vector3.Dot(dirFromAtoB, curTargetPoint.forward);

                    if (dotVehicleDir > 0.95f)
                    {
                        if (dotFromAtoB < 0.7f)
                        {
                            if (Vector3.Distance(transPosXZ, targetPointPosXZ) <= TargetDetectDist)
                            {
                                // With MaxSpeed 0.4 the goal is 0.12; Acceleration 0.2 at a 0.02
                                // step changes CurSpeed by at most 0.004 per step, so falling from
                                // 0.4 takes 70 steps.
                                CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed * 0.3f, Acceleration * Time.deltaTime);
                            }
                            else
                            {
                                CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed, Acceleration * Time.deltaTime);
                            }
                        }
                        else
                        {
                            CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed, Acceleration * Time.deltaTime);
                        }
                    }
                    else
                    {
                        CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed * 0.3f, Acceleration * Time.deltaTime);
                    }

                    rigidBody.velocity = new Vector3(0, 0, 0);
                    rigidBody.velocity = mTransform.forward * CurSpeed;
                }
                else if (IsBraking && !IsReversing)
                {
                    // Braking ramps five times faster, 0.02 per step with the defaults, so a speed
                    // of 0.4 reaches 0.001 in about 20 steps.
                    CurSpeed = Mathf.MoveTowards(CurSpeed, 0.001f, (Acceleration * 5) * Time.deltaTime);
                    rigidBody.velocity = mTransform.forward * CurSpeed;
                }
                else
                {
                    // Reversing is reached only when IsReversing is set; the goal is -0.08 with
                    // the default MaxSpeed, and crossing zero flips the wheel spin.
                    CurSpeed = Mathf.MoveTowards(CurSpeed, -MaxSpeed * 0.2f, Acceleration * Time.deltaTime);
                    rigidBody.velocity = mTransform.forward * CurSpeed;
                }
            }
            else
            {
                rigidBody.velocity = mTransform.forward * MaxSpeed/2;
            }
        }
        else
        {
            GroundTheVehicle();
        }
    }

    /// <summary>
    /// Only while the first wheel collider is airborne: casts a ray along the car's local down, and
    /// if the first thing hit is tagged Ground, pushes the body down with a force equal to
    /// MaxSpeed. A miss or any other tag adds no force.
    /// </summary>
    void GroundTheVehicle()
    {
        RaycastHit hit;

        if (!wheelCollider.isGrounded)
        {
            if (Physics.Raycast(mTransform.position, -mTransform.up, out hit))
            {
                if (hit.transform.CompareTag(Tags.Ground))
                {
                    rigidBody.AddForce(-mTransform.up * MaxSpeed, ForceMode.Force);
                }
            }
        }
    }

    /// <summary>
    /// Velocity is zeroed only when CurSpeed is exactly 0. The brake material is swapped every
    /// step, and only when a brake-light renderer is assigned.
    /// </summary>
    void BrakingEffect()
    {
        if (CurSpeed == 0)
        {
            rigidBody.velocity = Vector3.zero;
        }

        if (BrakeLightsMesh)
        {
            if (IsBraking)
            {
                BrakeLightsMesh.material = BrakeOnLight;
            }
            else
            {
                BrakeLightsMesh.material = BrakeOffLight;
            }
        }
    }
    #endregion

    #region Key Methods.
    /// <summary>
    /// Casts rays from a point FrontSensorsStartPoint ahead of and FrontSensorsHeight above the
    /// pivot: one straight ahead, then one per side offset by FrontSensorsSideDist. Each side falls
    /// back to a ray angled FrontSensorsAngle outward only when its straight ray misses. The method
    /// sets IsNearPlayer and IsBraking, and yaws the car if any side ray hit an obstacle.
    /// </summary>
    void DrawSensors()
    {
        // sensorFlag counts side-sensor hits this step; the last sensor to write sensitivity wins,
        // so a left hit overrides a right one. The three straight-sensor flags also start clear,
        // so only this step's hits count.
        sensorFlag = 0;
        IsNearPlayer = false;
        isMidSensor = isRightSensor = isLeftSensor = false;

        float sensitivity = 0;
        Vector3 sensorStartPos = mTransform.position, dirOne, dirTwo;
        RaycastHit hit;

        //Calculate angles from point A.
        dirOne = Quaternion.AngleAxis(SensorsData.FrontSensorsAngle, mTransform.up) * mTransform.forward;
        // A positive angle about the up axis swings forward toward the right, so dirOne serves the
        // right sensor and dirTwo the left.
        dirTwo = Quaternion.AngleAxis(-SensorsData.FrontSensorsAngle, mTransform.up) * mTransform.forward;

        //Mid Sensor.
        sensorStartPos += mTransform.forward * SensorsData.FrontSensorsStartPoint;
        sensorStartPos += mTransform.up * SensorsData.FrontSensorsHeight;

        // The mid ray is one unit longer than the side rays: 6 against 5 with the defaults.
        if (Physics.Raycast(sensorStartPos, mTransform.forward, out hit, SensorsData.FrontSensorsLength + 1, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground)
            {
                isMidSensor = true;
                Debug.DrawLine(sensorStartPos, hit.point, Color.red);
            }

            if (hit.transform.tag == Tags.Player)
            {
                IsNearPlayer = true;
            }
        }
        else
        {
            isMidSensor = false;
        }

        //Right Sensor.
        sensorStartPos += mTransform.right * SensorsData.FrontSensorsSideDist;

        if (Physics.Raycast(sensorStartPos, mTransform.forward, out hit, SensorsData.FrontSensorsLength, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground && hit.transform.tag != Tags.Player)
            {
                sensorFlag++;
                isRightSensor = true;

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
                // A negative sensitivity yaws the car left, away from a right-side hit; while
                // braking, sensitivity stays 0, so the car does not turn.
                if (!IsBraking) sensitivity = -ObstacleAvoidSpeed;
            }

            if (hit.transform.tag == Tags.Player)
            {
                IsNearPlayer = true;
            }
        }
        else if (Physics.Raycast(sensorStartPos, dirOne, out hit, SensorsData.FrontSensorsLength, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground && hit.transform.tag != Tags.Player)
            {
                sensorFlag++;

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
                if (!IsBraking) sensitivity = -ObstacleAvoidSpeed;
            }
        }
        else
        {
            isRightSensor = false;
        }

        //Left Sensor.
        sensorStartPos = mTransform.position;
        sensorStartPos += mTransform.forward * SensorsData.FrontSensorsStartPoint;
        sensorStartPos += mTransform.up * SensorsData.FrontSensorsHeight;

        sensorStartPos -= mTransform.right * SensorsData.FrontSensorsSideDist;

        if (Physics.Raycast(sensorStartPos, mTransform.forward, out hit, SensorsData.FrontSensorsLength, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground && hit.transform.tag != Tags.Player)
            {
                sensorFlag++;
                isLeftSensor = true;

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
                if (!IsBraking) sensitivity = ObstacleAvoidSpeed;
            }

            if (hit.transform.tag == Tags.Player)
            {
                IsNearPlayer = true;
            }
        }
        else if (Physics.Raycast(sensorStartPos, dirTwo, out hit, SensorsData.FrontSensorsLength, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground && hit.transform.tag != Tags.Player)
            {
                sensorFlag++;

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
                if (!IsBraking) sensitivity = ObstacleAvoidSpeed;
            }
        }
        else
        {
            isLeftSensor = false;
        }

        // Braking requires all three straight rays to hit something not tagged Ground, or any
        // straight ray to hit the player.
        if (!IsNearPlayer)
        {
            if (isMidSensor && isRightSensor && isLeftSensor)
            {
                IsBraking = true;
            }
            else
            {
                IsBraking = false;
            }
        }
        else
        {
            IsBraking = true;
        }

        if (sensorFlag != 0)
        {
            AvoidSteer(sensitivity);
        }
    }

    /// <summary>
    /// Lerp(0, s, t) equals s × t for t in [0, 1]; with ObstacleAvoidSpeed 10 and TurnSpeed 5 at a
    /// 0.02 step, the car yaws 1 degree per step by rotating the transform directly.
    /// </summary>
    void AvoidSteer(float sensitivity)
    {
        float steerRate = Mathf.Lerp(0, sensitivity, TurnSpeed * Time.deltaTime);

        mTransform.Rotate(Vector3.up, steerRate);
    }

    void RotateRigidBody()
    {

    }

    /// <summary>
    /// While braking, the horn plays at most once per HornCoolTime, and only if the pause component
    /// exists and is not paused; the cooldown restarts even when the sound is skipped. After
    /// BrakeTimePeriod of unbroken braking, the car switches to reversing for ReverseTimePeriod,
    /// then both flags clear.
    /// </summary>
    void BrakeReverseTimer()
    {
        if(IsBraking && nextHornTime < Time.time)
        {
            if (rigidbodyPauseScript && !rigidbodyPauseScript.pause)
            {
                // Needs an AudioSource on the same object, cached in Awake.
                audioSource.PlayOneShot(HornSound);
            }

            // With the default 3, a horn at Time.time 10 blocks further horns until after 13.
            nextHornTime = HornCoolTime + Time.time;
        }

        if(IsBraking && !IsPlayerNear)
        {
            brakeTimer += Time.deltaTime;
            if(brakeTimer >= BrakeTimePeriod)
            {
                brakeTimer = 0;
                IsBraking = false;
                IsReversing = true;
            }
        }

        if(IsReversing)
        {
            reverseTimer += Time.deltaTime;
            if (reverseTimer >= ReverseTimePeriod)
            {
                reverseTimer = 0;
                IsBraking = false;
                IsReversing = false;
            }
        }
    }
    #endregion

    #region Wheel Functions.
    /// <summary>
    /// Spins every wheel around the chosen local axis by a fixed WheelRotateSpeed degrees per
    /// physics step, forward or back by the sign of CurSpeed, however fast the car is moving.
    /// </summary>
    void RotateWheels()
    {
        switch (WheelAxis)
        {
            case WheelRotateAxis.AxisX:
                for (int i = 0; i < Wheels.Length; i++)
                {
                    if (CurSpeed > 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.right * WheelRotateSpeed);
                    }
                    else if (CurSpeed < 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.right * -WheelRotateSpeed);
                    }
                    else
                    {
                        Wheels[i].transform.Rotate(Vector3.right * 0);
                    }
                }
                break;
            case WheelRotateAxis.AxisY:
                for (int i = 0; i < Wheels.Length; i++)
                {
                    if (CurSpeed > 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.up * WheelRotateSpeed);
                    }
                    else if (CurSpeed < 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.up * -WheelRotateSpeed);
                    }
                    else
                    {
                        Wheels[i].transform.Rotate(Vector3.up * 0);
                    }
                }
                break;
            case WheelRotateAxis.AxisZ:
                for (int i = 0; i < Wheels.Length; i++)
                {
                    if (CurSpeed > 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.forward * WheelRotateSpeed);
                    }
                    else if (CurSpeed < 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.forward * -WheelRotateSpeed);
                    }
                    else
                    {
                        Wheels[i].transform.Rotate(Vector3.forward * 0);
                    }
                }
                break;
        }
    }

    void RotateWheelColliders()
    {
        if (WheelColliders.Length > 0)
        {
            for (int i = 0; i < WheelColliders.Length; i++)
            {
                if (CurSpeed > 0)
                {
                    WheelColliders[i].motorTorque = WheelRotateSpeed;
                }
                else if (CurSpeed < 0)
                {
                    WheelColliders[i].motorTorque = -WheelRotateSpeed;
                }
                else
                {
                    WheelColliders[i].motorTorque = 0;
                }
            }
        }
    }

    bool IsGrounded()
    {
        return Physics.Raycast(mTransform.position, -Vector3.up, distToGround + 0.1f);
    }
    #endregion    

    #region Helper Functions.
    public enum VehicleTypes { Moving, Stationary };
    public enum WheelRotateAxis { AxisX, AxisY, AxisZ };
    public enum EndPointDecision { Loop, ReverseLoop, Respawn };

    /// <summary>
    /// Clears the path, all state flags and the pose, then deactivates the object. Before it drives
    /// again, it must be re-enabled and given a start point through FncEnable, because
    /// GetSteerAngle reads curTargetPoint. The object also needs at least one child for the local
    /// rotation reset.
    /// </summary>
    public void FncResetVehicle()
    {
        if(PathPoint)
        {
        }

        PathPoint = null;
        curTargetPoint = null;
        nextTargetPoint = null;

        IsBraking = false;
        IsNearPlayer = false;
        IsPlayerNear = false;
        IsReversing = false;

        mTransform.position = new Vector3(1000,1000,1000);
        mTransform.rotation = Quaternion.identity;
        mTransform.GetChild(0).localRotation = Quaternion.identity;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the start point and reloads its links, which resets the current target to that point.
    /// </summary>
    public void FncEnable(Transform pathPoint)
    {
        PathPoint = pathPoint;
        GetPathPoints();
    }

    public void FncCanVehicleMove(bool isVehicleTypeMoving)
    {
        if(isVehicleTypeMoving)
        {
            VehicleType = VehicleTypes.Moving;
        }
        else
        {
            VehicleType = VehicleTypes.Stationary;
        }
    }
    #endregion

    #region Auto Generated Functions.
    /// <summary>
    /// Distances are in world units measured from the vehicle pivot along its local axes;
    /// FrontSensorsAngle is in degrees.
    /// </summary>
    [System.Serializable]
    public class VehicleSensors
    {
        public float FrontSensorsHeight;
        public float FrontSensorsLength = 5;
        public float SideSensorsLength = 2;
        public float FrontSensorsStartPoint = 1;
        public float FrontSensorsSideDist = 1;
        public float FrontSensorsAngle = 30;
    }
    #endregion
}
