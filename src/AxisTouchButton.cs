/*
 * Turns a UI element into a held touch control for the vehicle: when a pointer enters the element
 * one driving input starts, and when it leaves that input stops. The chosen axis and direction
 * pick exactly one TouchInputManager call. Each call gets the pressed flag, the direction as +1 or
 * -1, the Sensitivity and the axis name as text. The manager is looked up in Start through the
 * object tagged GameController, so pointer events need Start to have run first. Disabling the
 * button tells the manager that the vehicle UI went away.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AxisTouchButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	private TouchInputManager touchInputManagerScript;
	
	public enum AxisTypes {Horizontal, Vertical, Handbrake};
	public AxisTypes AxisType;
	
	/// <summary>
	/// The values 1 and -1 let the (int) cast pass the direction sign straight to the manager.
	/// </summary>
	public enum AxisValues {Positive = 1, Negative = -1};
	public AxisValues AxisValue = AxisValues.Positive;
	
	public float Sensitivity = 3.0f;
	
	
	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void Start()
	{
		touchInputManagerScript = GameObject.FindGameObjectWithTag(Tags.GameController).GetComponent<TouchInputManager>();
	}
	
	/// <summary>
	/// Called when [pointer enter].
	/// </summary>
	/// <param name="data">The data.</param>
	public void OnPointerEnter(PointerEventData data)
	{
		// Only one branch can match a given axis and direction. Handbrake ignores AxisValue when
		// it picks the call but still passes the cast value, so a handbrake left at Positive sends
		// 1.
		if(AxisType == AxisTypes.Horizontal && AxisValue == AxisValues.Positive)
		{
			touchInputManagerScript.FncSteerRight(true, (int)AxisValue, Sensitivity, AxisType.ToString());
		}
		
		if(AxisType == AxisTypes.Horizontal && AxisValue == AxisValues.Negative)
		{
			touchInputManagerScript.FncSteerLeft(true, (int)AxisValue, Sensitivity, AxisType.ToString());
		}

		if(AxisType == AxisTypes.Vertical && AxisValue == AxisValues.Positive)
		{
			touchInputManagerScript.FncRace(true, (int)AxisValue, Sensitivity, AxisType.ToString());
		}
		
		if(AxisType == AxisTypes.Vertical && AxisValue == AxisValues.Negative)
		{
			touchInputManagerScript.FncReverse(true, (int)AxisValue, Sensitivity, AxisType.ToString());
		}

		if(AxisType == AxisTypes.Handbrake)
		{
			touchInputManagerScript.FncHandbrake(true, (int)AxisValue, Sensitivity, AxisType.ToString());
		}
	}
	
	/// <summary>
	/// Called when [pointer exit].
	/// </summary>
	/// <param name="data">The data.</param>
	public void OnPointerExit(PointerEventData data)
	{
		// Mirrors OnPointerEnter with false, so each input is released through the same manager
		// call that started it.
		if(AxisType == AxisTypes.Horizontal && AxisValue == AxisValues.Positive)
		{
			touchInputManagerScript.FncSteerRight(false, (int)AxisValue, Sensitivity, AxisType.ToString());
		}
		
		if(AxisType == AxisTypes.Horizontal && AxisValue == AxisValues.Negative)
		{
			touchInputManagerScript.FncSteerLeft(false, (int)AxisValue, Sensitivity, AxisType.ToString());
		}

		if(AxisType == AxisTypes.Vertical && AxisValue == AxisValues.Positive)
		{
			touchInputManagerScript.FncRace(false, (int)AxisValue, Sensitivity, AxisType.ToString());
		}
		
		if(AxisType == AxisTypes.Vertical && AxisValue == AxisValues.Negative)
		{
			touchInputManagerScript.FncReverse(false, (int)AxisValue, Sensitivity, AxisType.ToString());
		}	
		if(AxisType == AxisTypes.Handbrake)
		{
			touchInputManagerScript.FncHandbrake(false, (int)AxisValue, Sensitivity, AxisType.ToString());
		}
	}


	void OnDisable()
	{
		// Unity's object truth test is false when the reference was never set or the manager
		// object has been destroyed, and in those cases the notification is skipped.
		if(touchInputManagerScript)
		{
			touchInputManagerScript.FncVehicleUiDisabled();
		}
	}
	//--------------------------------UNITY CALL BACKS-------------------------------//

    void VehicleControlsDisabled()
    {
        
    }

}
