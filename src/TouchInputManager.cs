/*
 * Turns on-screen driving buttons into smoothed vertical, horizontal and handbrake axis values,
 * which other code reads through the static Instance and GetAxis. Button handlers call the Fnc
 * methods to set which direction is held, its target value and a ramp speed. Update then moves
 * each current value toward its target, or toward zero, once per frame. Values ramp toward a
 * target only while Fire1 is held.
 */
using UnityEngine;

public class TouchInputManager : MonoBehaviour {
	#region VARIABLES

	private bool isRace;
	private bool isReverse;
	private bool isSteerRight;
	private bool isSteerLeft;
	private bool isHandbrake;

	private float horizontalAxisPosFinalValue;
	private float horizontalAxisNegFinalValue;
	private float verticalAxisPositiveFinalValue;
	private float verticalAxisNegativeFinalValue;
	private float handbrakeAxisFinalValue;

	private float horizontalAxisCurrentValue;
	private float verticalAxisCurrentValue;
	private float handbrakeAxisCurrentValue;

	private float sensitivity;
	private float sensitivityX;
	private float sensitivityY;

	private string axisName;
	#endregion


	#region BUILT IN FUNCTIONS

	/// <summary>
	/// Holds the most recently awakened instance. OnDestroy clears it, so Instance is null until
	/// another Awake runs.
	/// </summary>
	private static TouchInputManager instance = null;
	public static TouchInputManager Instance {
		get{ return instance;}
		private set{ instance = value;}
	}

	private void OnDestroy(){
		instance = null;
	}

	private void Awake(){
		instance = this;
	}

	private void Update(){
		

		if (Input.GetButton ("Fire1")) {



			// Race wins over reverse when both are set, and right wins over left below. Each step
			// is capped at sensitivity times deltaTime. With sensitivityY 2 and 0.02 s frames, the
			// value rises by 0.04 per frame and reaches 1 after 25 frames.
			if (isRace) {
				verticalAxisCurrentValue = Mathf.MoveTowards (verticalAxisCurrentValue, verticalAxisPositiveFinalValue, sensitivityY * Time.deltaTime);
			} else if (isReverse) {
				verticalAxisCurrentValue = Mathf.MoveTowards (verticalAxisCurrentValue, verticalAxisNegativeFinalValue, sensitivityY * Time.deltaTime);
			} else {
				verticalAxisCurrentValue = Mathf.MoveTowards (verticalAxisCurrentValue,0, sensitivityY * Time.deltaTime);
	

			}

			if (isSteerRight) {

				horizontalAxisCurrentValue = Mathf.MoveTowards (horizontalAxisCurrentValue, horizontalAxisPosFinalValue, sensitivityX * Time.deltaTime);
			} else if (isSteerLeft) {
				horizontalAxisCurrentValue = Mathf.MoveTowards (horizontalAxisCurrentValue, horizontalAxisNegFinalValue, sensitivityX * Time.deltaTime);
			} else {
				horizontalAxisCurrentValue = Mathf.MoveTowards (horizontalAxisCurrentValue, 0, sensitivityX * Time.deltaTime);
		
			}

			if (isHandbrake) {
				handbrakeAxisCurrentValue = Mathf.MoveTowards (handbrakeAxisCurrentValue, handbrakeAxisFinalValue, sensitivity * Time.deltaTime);
			} else {
				handbrakeAxisCurrentValue = Mathf.MoveTowards (handbrakeAxisCurrentValue, 0, sensitivity * Time.deltaTime);
			}
		} else {
			// Without Fire1, every axis returns to zero at its own rate, whatever the flags say.
			horizontalAxisCurrentValue = Mathf.MoveTowards (horizontalAxisCurrentValue, 0, sensitivityX * Time.deltaTime);
			verticalAxisCurrentValue = Mathf.MoveTowards (verticalAxisCurrentValue, 0, sensitivityY * Time.deltaTime);
			handbrakeAxisCurrentValue = Mathf.MoveTowards (handbrakeAxisCurrentValue, 0, sensitivity * Time.deltaTime);

		}
	}
	#endregion

	#region CUSTOM FUNCTIONS

	/// <summary>
	/// FncRace and FncReverse share sensitivityY, and the steer methods share sensitivityX, so the
	/// latest call sets the ramp speed for both directions of that axis.
	/// </summary>
	public void FncRace(bool isPointerOver, float valAxis,float valSensitivity,string strAxisName){
		isRace = isPointerOver;
		verticalAxisPositiveFinalValue = valAxis;
		sensitivityY = valSensitivity;
		axisName = strAxisName;
	}

	public void FncReverse(bool isPointerOver, float valAxis,float valSensitivity,string strAxisName){
		isReverse = isPointerOver;
		verticalAxisNegativeFinalValue = valAxis;
		sensitivityY = valSensitivity;
		axisName = strAxisName;
	}
	public void FncSteerRight(bool isPointerOver, float valAxis,float valSensitivity,string strAxisName){
		isSteerRight = isPointerOver;
		horizontalAxisPosFinalValue = valAxis;
		sensitivityX = valSensitivity;
		axisName = strAxisName;
	}
	public void FncSteerLeft(bool isPointerOver, float valAxis,float valSensitivity,string strAxisName){
		isSteerLeft = isPointerOver;
		horizontalAxisNegFinalValue = valAxis;
		sensitivityX = valSensitivity;
		axisName = strAxisName;
	}
	public void FncHandbrake(bool isPointerOver, float valAxis,float valSensitivity,string strAxisName){
		isHandbrake = isPointerOver;
		handbrakeAxisFinalValue = valAxis;
		sensitivity = valSensitivity;
		axisName = strAxisName;
	}

	/// <summary>
	/// Returns the current smoothed value for a name that matches Names.Horizontal, Names.Vertical
	/// or Names.Handbrake, and 0 for any other name.
	/// </summary>
	public float GetAxis(string strAxisName){
		if (strAxisName == Names.Horizontal) {
			return horizontalAxisCurrentValue;
		} else if (strAxisName == Names.Vertical) {

                return verticalAxisCurrentValue;
        } else if (strAxisName == Names.Handbrake) {
					

			return handbrakeAxisCurrentValue;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Releases every button and zeroes steering and throttle at once. The handbrake value is not
	/// reset here; it falls to zero in Update instead.
	/// </summary>
	public void FncVehicleUiDisabled(){
	
		isRace = false;
		isReverse = false;
		isSteerLeft = false;
		isSteerRight = false;
		isHandbrake = false;
		verticalAxisCurrentValue = 0;
		horizontalAxisCurrentValue = 0;

	}

	#endregion
}
