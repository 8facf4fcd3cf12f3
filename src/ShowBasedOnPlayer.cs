/*
 * Hides its first child's mesh on enable and shows it while a collider is inside its trigger whose
 * tag, or whose root object's tag, contains Player. Because Contains matches substrings,
 * VehiclePlayer and VehiclePlayerParker also count.
 */
using UnityEngine;

public class ShowBasedOnPlayer : MonoBehaviour 
{
	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void OnEnable()
	{
		transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
	}

	void OnTriggerEnter(Collider other)
	{
		// Checking the root as well catches child colliders of a tagged vehicle.
		if(other.tag.Contains(Tags.Player) || other.transform.root.tag.Contains(Tags.Player))
		{
			transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag.Contains(Tags.Player) || other.transform.root.tag.Contains(Tags.Player))
		{
			transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
		}
	}
	//--------------------------------UNITY CALL BACKS-------------------------------//


}
