/*
 * Animates localScale each frame. OnEnable resets the scale to InitialScale. SimpleScale moves
 * every axis toward FinalScale at ScaleSpeed units per second and holds it there. ScalePingPong
 * moves the scale back and forth between InitialScale and FinalScale. The per-axis flags zero an
 * axis on the displayed scale only, while the tracked values keep animating.
 */
using UnityEngine;

public class ObjectScaler : MonoBehaviour 
{
	public enum ScaleTypes{SimpleScale, ScalePingPong};
	public ScaleTypes ScaleType;

	private Vector3 curScale;
	private Vector3 preInitialScale;
	private Vector3 preFinalScale;

	private bool scaleUp;
	private bool scaleDown;

	public bool ScaleXAxis = true;
	public bool ScaleYAxis = true;
	public bool ScaleZAxis = true;

	private float scaleXAxis;
	private float scaleYAxis;
	private float scaleZAxis;

	public float ScaleSpeed = 2.0f;
	public float FadeSpeed = 2.0f;

	public float PreScaleVal = 0.1f;
	public Vector3 InitialScale = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 FinalScale = new Vector3(2.0f,2.0f,2.0f);


	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void OnEnable()
	{
		// The tracked per-axis values restart at InitialScale on every enable, so a reused object
		// begins its animation again.
		scaleXAxis = InitialScale.x;
		scaleYAxis = InitialScale.y;
		scaleZAxis = InitialScale.z;

		transform.localScale = new Vector3(scaleXAxis, scaleYAxis, scaleZAxis);

		preInitialScale = new Vector3(InitialScale.x - PreScaleVal, InitialScale.y - PreScaleVal, InitialScale.z);
		preFinalScale = new Vector3(FinalScale.x - PreScaleVal, FinalScale.y - PreScaleVal, FinalScale.z);
	}

	// Update is called once per frame
	public void Update () 
	{
		ScaleObject();

		// Only the displayed scale is zeroed here. scaleXAxis and the other tracked values keep
		// moving, so turning a flag back on resumes from the current value.
		if(!ScaleXAxis)
		{
			transform.localScale = new Vector3(0.0f, scaleYAxis, scaleZAxis);
		}
		else if(!ScaleYAxis)
		{
			transform.localScale = new Vector3(scaleXAxis, 0.0f, scaleZAxis);
		}
		else if(!ScaleZAxis)
		{
			transform.localScale = new Vector3(scaleXAxis, scaleYAxis, 0.0f);
		}
		else
		{
			transform.localScale = new Vector3(scaleXAxis, scaleYAxis, scaleZAxis);
		}

	}
	//--------------------------------UNITY CALL BACKS-------------------------------//

	///<summary>
	/// Scales the gameobject according to the given conditionds and vector3 values 
	/// </summary>
	void ScaleObject()
	{
		switch (ScaleType)
		{
			case ScaleTypes.SimpleScale:		OnlyScaleUp();		break;
			case ScaleTypes.ScalePingPong: 		ScalePingPong();	break;
		

		}
	}
	///<summary>
	/// Scales only up
	/// </summary>
	void OnlyScaleUp()
	{
		// MoveTowards never overshoots and lands exactly on the target. With ScaleSpeed 2, going
		// from 1 to 2 takes 0.5 s.
		scaleXAxis = Mathf.MoveTowards(scaleXAxis, FinalScale.x, ScaleSpeed * Time.deltaTime);
		scaleYAxis = Mathf.MoveTowards(scaleYAxis, FinalScale.y, ScaleSpeed * Time.deltaTime);
		scaleZAxis = Mathf.MoveTowards(scaleZAxis, FinalScale.z, ScaleSpeed * Time.deltaTime);
	}
	///<summary>
	/// Scales only down
	/// </summary>
	void OnlyScaleDown()
	{
		scaleXAxis = Mathf.MoveTowards(scaleXAxis, InitialScale.x, ScaleSpeed * Time.deltaTime);
		scaleYAxis = Mathf.MoveTowards(scaleYAxis, InitialScale.y, ScaleSpeed * Time.deltaTime);
		scaleZAxis = Mathf.MoveTowards(scaleZAxis, InitialScale.z, ScaleSpeed * Time.deltaTime);
	}

	///<summary>
	/// Scales up the object till it reaches the final size and then scales down to initial size
	/// </summary>
	void ScalePingPong()
	{
		// Both flags start false. On the first frame nothing moves, but curScale equals
		// InitialScale after OnEnable, so scaleUp is set and growth begins on the next frame.
		if(scaleUp)
		{
			OnlyScaleUp();
		}
		
		if(scaleDown)
		{
			OnlyScaleDown();
		}

		curScale = new Vector3(scaleXAxis, scaleYAxis, scaleZAxis);

		// Unity's Vector3 equality is approximate, and MoveTowards reaches the target exactly, so
		// the direction flips on the frame the end size is reached.
		if(curScale == FinalScale)
		{
			scaleDown = true; scaleUp = false;
		}

		if(curScale == InitialScale)
		{
			scaleDown = false; scaleUp = true;
		}
	}


}
