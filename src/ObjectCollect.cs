/*
 * A physics package that, one second after Awake, is slowed to a stop and then made kinematic,
 * unless it is collected or delivered first. Collecting it parents it to a point on the vehicle
 * and turns off its physics. Touching a Water trigger puts it back at the spawn position and
 * rotation recorded in Awake. Both timers run on scaled time.
 */
using UnityEngine;

public class ObjectCollect : MonoBehaviour 
{
	private GameObject playerVehicle;
	private Transform mTransform;
	private Rigidbody mRigidbody;
	private Vector3 initialPos;
	private Quaternion initialRot;
	public float VelocityDecelartionSpeed = 100.0f;
	public float MinVelocityRequiredToStop = 0.2f;
	public bool IsCollected = false;
	public bool IsDelivered = false;

	/// <summary>
	/// Deceleration waits until this timer is exactly zero. CustomTimer clamps it to 0.0 so that
	/// the CompareTo test can match.
	/// </summary>
	float timerTillObjStops = 1.0f;
	float timerCoolDownAfterFalling = 0.5f;


	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void Awake()
	{
		playerVehicle = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer);

		mTransform = gameObject.transform;
		initialPos = mTransform.position;
		initialRot = mTransform.rotation;

		mRigidbody = GetComponent<Rigidbody>();
	}

	void Update()
	{
		CustomTimer();

		// Object Decelartion
		if(!IsCollected && !IsDelivered && timerTillObjStops.CompareTo(0.0f) == 0)
		{
			// The Lerp factor is VelocityDecelartionSpeed times deltaTime. At 60 fps that is 100 ×
			// 0.0167 ≈ 1.67, which Lerp clamps to 1, so the velocity drops to zero in a single
			// step.
			if(mRigidbody.velocity.magnitude > MinVelocityRequiredToStop)
			{
				mRigidbody.velocity = Vector3.Lerp(mRigidbody.velocity, new Vector3(0.0f,0.0f,0.0f), VelocityDecelartionSpeed * Time.deltaTime);
			}
			else
			{
				// Below the threshold the body stops taking part in physics.
				mRigidbody.isKinematic = true;
			}
		}

	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag(Tags.Ground))
		{
			ObjectDropped();
		}

		if(other.CompareTag(Tags.Water))
		{
			FncReset();
		}

	}
	//--------------------------------UNITY CALL BACKS-------------------------------//
	void ResetObject()
	{
		mTransform.position = Vector3.zero;
		mTransform.rotation = Quaternion.identity;
		gameObject.SetActive(false);
	}

	public void FncObjectCollected(Transform playerVeh, Transform vehiclePackagePos, Rigidbody vehicleRigidbody)
	{
		// The package rides at the car's PackagePosition, its own body no longer moved by physics.
		IsCollected = true;
		mRigidbody.isKinematic = true;
		// SetParent keeps the world pose by default, so the local position and rotation are zeroed
		// next to snap the package onto the vehicle point.
		mTransform.SetParent(vehiclePackagePos);
		mTransform.localPosition = Vector3.zero;
		mTransform.localRotation = Quaternion.identity;
	}

	void ObjectDropped()
	{
		if(IsCollected)
		{
		}
	}

	void InformScManager(int numberOfObjects)
	{
	}

	/// <summary>
	/// Clears linear and angular velocity before teleporting, so the package does not carry its
	/// fall speed back to the spawn point. The kinematic flag and the parent are left as they are.
	/// </summary>
	public void FncReset()
	{
		mRigidbody.velocity = new Vector3(0.0f,0.0f,0.0f);
		mRigidbody.angularVelocity = new Vector3(0.0f,0.0f,0.0f);
		mTransform.position = initialPos;
		mTransform.rotation = initialRot;
	}

	void CustomTimer()
	{
		if(timerTillObjStops > 0.0f)
		{
			timerTillObjStops -= Time.deltaTime;
			if(timerTillObjStops <= 0.0f)
			{
				timerTillObjStops = 0.0f;					
			}
		}

		if(timerCoolDownAfterFalling > 0.0f)
		{
			timerCoolDownAfterFalling -= Time.deltaTime;
			if(timerCoolDownAfterFalling <= 0.0f)
			{
				timerCoolDownAfterFalling = 0.0f;					
			}
		}
	}
		
}
