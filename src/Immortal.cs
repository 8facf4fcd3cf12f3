using UnityEngine;

/// <summary>
/// Keeps one object carrying this script across scene loads; other copies found in Awake are
/// destroyed.
/// </summary>
public class Immortal : MonoBehaviour 
{
	private static Immortal instance;


	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void Awake () 
	{
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(instance);
		}
		
		// if instance is not this(Immortal) script then destroy this gameobject
		Immortal [] immortalObjectList = FindObjectsOfType<Immortal>();
		if (immortalObjectList.Length > 1) 
		{
			for (int i = 0; i < immortalObjectList.Length; i++) 
			{
				if (immortalObjectList[i] != instance) 
				{
					// Destroy takes effect only after this frame, so the new name marks the copy
					// until then.
					immortalObjectList[i].gameObject.name = "NotInstance";
					Destroy(immortalObjectList[i].gameObject);
				}
			} 
		}
	}
	//--------------------------------UNITY CALL BACKS-------------------------------//
}
