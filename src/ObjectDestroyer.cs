/*
 * Removes its object after LifeTime seconds. Hide mode deactivates the object and resets its age,
 * and OnEnable restarts the count, so a pooled object can be reused. Destroy mode asks Unity to
 * destroy the object after the delay. Both mission settings currently take the same path.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour 
{	
	public enum DestroyModes{Hide, Destroy};
	public DestroyModes DestroyMode;
	public float LifeTime = 5.0f;

	public enum MissionBased{MissionIndependent, MissionDependent};
	public MissionBased IsMissionBased;


	private float age = 0.0f;
	private bool isDestroyScheduled = false;



	//--------------------------------UNITY CALL BACKS-------------------------------\\
	// Update is called once per frame
	void Update () 
	{
		switch (IsMissionBased)
		{
		case MissionBased.MissionIndependent:
		{
			Hide();
			break;
		}
		case MissionBased.MissionDependent:
		{
			Hide();
			break;
		}
		
		}


	}
	//--------------------------------UNITY CALL BACKS-------------------------------//

	void Hide()
	{
		switch (DestroyMode)
		{
		case DestroyModes.Hide:
		{
			Aging();
			break;
		}
		case DestroyModes.Destroy:
		{
			if(!isDestroyScheduled)
			{
				// The delayed Destroy is scheduled once instead of every frame.
				isDestroyScheduled = true;
				Destroy(gameObject, LifeTime);
			}
			break;
		}
		}
	}

	void Aging()
	{
		age += Time.deltaTime;
		// The age is measured in scaled seconds since the last enable, so the countdown stops
		// while Time.timeScale is 0.
		if(age > LifeTime)
		{
			age = 0.0f;
			gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
		// Restarts the countdown each time the object is reactivated.
		age = 0.0f;
	}


}
