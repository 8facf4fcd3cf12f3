/*
 * When a collider tagged VehiclePlayerParker enters this trigger, UiManager is told the player
 * fell in water. Colliders with any other tag are ignored.
 */
using UnityEngine;

public class WaterTrigger : MonoBehaviour 
{

	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag(Tags.VehiclePlayerParker))
		{
			UiManager.Instance.FncPlayerFellInWater(true);
		}
	}
	//--------------------------------UNITY CALL BACKS-------------------------------//
}
