/*
 * Tracks whether a pointer is over the element and whether it is pressed on it. For the object
 * named Btn_Nitro it turns ScManager's nitro flag on only while both are true and the game is not
 * paused. Each of the four pointer callbacks updates its own flag and then re-evaluates the nitro
 * state, so the result never depends on the order in which the events arrive.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPressedDown : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
	bool isPointerOver;
	bool isPointerDown;
	static bool isPointerOverSprint= true;
	static bool isPointerOverFire;
	static bool isPointerDownFire;
	static bool isPointerDownSprint;
	private float timeSincePointerOverSprint;
	public float DoubleClickTimeSpan = 0.5f;

	private GameObject player;


 	float timerDoubleClick = 0.0f;
	int tapCount = 0;

	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void Start()
	{
		if(GameObject.FindGameObjectWithTag(Tags.VehiclePlayer))
		{
			player = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer);
		}
	}
	
	public void OnPointerEnter(PointerEventData data)
	{
		isPointerOver = true;
		UpdateNitroState();
	}
	
	public void OnPointerExit(PointerEventData data)
	{
		isPointerOver = false;
		UpdateNitroState();
	}
	
	public void OnPointerDown(PointerEventData data)
	{
		isPointerDown = true;
		UpdateNitroState();
	}
	
	
	public void OnPointerUp(PointerEventData data)
	{
		isPointerDown = false;
		UpdateNitroState();
	}
	//--------------------------------UNITY CALL BACKS-------------------------------//
	
	void UpdateNitroState()
	{
		if(!UiManager.Instance.IsGamePaused)
		{
			// Both flags are required: pressing and then sliding off the button clears
			// isPointerOver, which turns nitro off even while the finger stays down.
			if(isPointerOver && isPointerDown)
			{

				if(gameObject.name == "Btn_Nitro")
				{
					ScManager.Instance.IsNitroOn = true;
				}
			}
			else{

				if(gameObject.name == "Btn_Nitro")
				{
					ScManager.Instance.IsNitroOn = false;
				}
			}
		}
		else{

			// While paused, nitro is forced off whatever the pointer state is, so a pause taken
			// mid-press does not leave it stuck on.
			if(gameObject.name == "Btn_Nitro")
			{
				ScManager.Instance.IsNitroOn = false;
			}
		}
	}

	/// <summary>
	/// Counts timerDoubleClick down with unscaled time, so it keeps running when Time.timeScale is
	/// 0, and clamps it to exactly zero.
	/// </summary>
	void CustomTimer()
	{
		if(timerDoubleClick > 0.0f)
		{
			timerDoubleClick -= Time.unscaledDeltaTime;
			if(timerDoubleClick <= 0.0f)
			{
				timerDoubleClick = 0.0f;					
			}
		}
	}
}
