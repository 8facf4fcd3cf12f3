/*
 * Spins its object around one local axis at RotSpeed degrees per second.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{
	 public float RotSpeed = 50.0f;
	 public enum RotationAxis{X, Y, Z};
	 public RotationAxis Axis = RotationAxis.Y;

	//--------------------------------UNITY CALL BACKS-------------------------------\\
	//Update is called once per frame
	void Update () 
	{
		switch (Axis) 
		{
		case RotationAxis.X: 
		{
			// Transform.Rotate uses local space by default, and multiplying by deltaTime keeps the
			// speed independent of frame rate.
			transform.Rotate (Vector3.right * RotSpeed * Time.deltaTime);
			break;
		}
		case RotationAxis.Y: 
		{
			transform.Rotate (Vector3.up * RotSpeed * Time.deltaTime);
			break;
		}
		case RotationAxis.Z: 
		{
			transform.Rotate (Vector3.forward * RotSpeed * Time.deltaTime);
			break;
		}
		}
	}
	//--------------------------------UNITY CALL BACKS-------------------------------//
}
