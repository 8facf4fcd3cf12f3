/*
 * Runs two countdowns in unscaled time while the object is enabled. The first shows an
 * interstitial ad. The second hides the panel by deactivating it, loads any scene set through
 * FncLoadScene and, in Scene1, unpauses the player vehicle and the game. FncHidePnlAdvert ends the
 * panel early.
 */
using UnityEngine;

public class AdvertLoadingHandler : MonoBehaviour {

	private string sceneToLoad;
	private float timerAdvertDelay;
	private float timerPnlAdvertHide;

	public float TimeAdvertDelay = 2f, TimePnlAdvertHide = 3f;

    private void OnEnable ()
    {
		// Both timers restart on each enable, so every reopening of the panel shows the ad again.
		timerAdvertDelay = TimeAdvertDelay;
		timerPnlAdvertHide = TimePnlAdvertHide;
    }

    void Update ()
    {
		CustomTimer ();
    }

	void ShowAdvert ()
	{
			UiManager.Instance.FncShowAdmobInterstitialAd ();
	}

	void ResumeGame ()
	{
		gameObject.SetActive (false);
		if (sceneToLoad != null) {
			FindObjectOfType<SceneFader> ().FncLoadScene (sceneToLoad);
		}
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Scenes.Scene1) {
			GameObject PlayerObj = GameObject.FindGameObjectWithTag (Tags.VehiclePlayer);
			PlayerObj.GetComponent<EVP.RigidbodyPause> ().pause = false;
			UiManager.Instance.FncPauseGame (false);
		}
	}

	public void FncHidePnlAdvert ()
	{
		// ResumeGame deactivates this object, so later calls do nothing until it is enabled again.
		if (gameObject.activeInHierarchy) {
			ResumeGame ();
		}
	}

	public void FncLoadScene (string scToLoad)
	{
		sceneToLoad = scToLoad;
	}

    void CustomTimer ()
    {
		if (timerAdvertDelay > 0f) {
			// Unscaled time keeps both countdowns running while the game is paused.
			timerAdvertDelay -= Time.unscaledDeltaTime;
			if (timerAdvertDelay <= 0f) {
				timerAdvertDelay = 0f;
				ShowAdvert ();
			}
		}

		if (timerPnlAdvertHide > 0f) {
			timerPnlAdvertHide -= Time.unscaledDeltaTime;
			if (timerPnlAdvertHide <= 0f) {
				timerPnlAdvertHide = 0f;
				ResumeGame ();
			}
		}
    }
}
