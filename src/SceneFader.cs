/*
 * Fades a full-screen Image from black to clear when a scene starts, and back to black when
 * FncLoadScene starts an asynchronous load. A loading panel is shown while the screen is at least
 * half dark. Update drives both fades. The loading coroutine animates the text until the load
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SceneFader : MonoBehaviour
{
	public float FadeSpeed = 3.0f;
	private GameObject goImages; 
	private Image imgFader;
	private Image imgLoading;
	private Text txtLoading;
	
	private bool isSceneEnding = false;
	private bool isSceneStarting = true;
	
	private float loadingProgress;
	private float txtLoadingTimer = 0.0f;



	void Awake ()
	{
		goImages = transform.GetChild(0).gameObject;
		imgFader = GetComponent<Image>();
		imgLoading = transform.GetChild(0).GetChild(0).GetComponent<Image>();
		// This child path must exist, because the lookup result is used without a check.
		txtLoading = transform.Find("Pnl_Holder/Text_Holder/Txt_Loading").GetComponent<Text>();

		goImages.SetActive(false);
		imgFader.gameObject.SetActive(true);

		imgFader.color = Color.black;
	}

	void Update(){
		SceneStartEnd ();		
	}

	void SceneStartEnd()
	{
		if(isSceneStarting)
		{
			SceneStart();
		}
		
		if(isSceneEnding)
		{
			SceneEnd();
		}
	}

	void SceneStart()
	{
		// Each frame the Lerp removes FadeSpeed × deltaTime of the remaining alpha. At 60 fps with
		// speed 3 that is 5% per frame, so alpha goes from 1 to 0.05 in about 58 frames, roughly
		// one second.
		FadeToClear();
		
		if(imgFader.color.a <= 0.5f)
		{
			goImages.SetActive(false);
		}
		
		// Lerp only approaches zero, so the fade snaps to clear at 0.05 and stops, and the image
		// is disabled so it no longer covers the UI.
		if(imgFader.color.a <= 0.05f)
		{
			imgFader.color = Color.clear;
			imgFader.enabled = false;
			isSceneStarting = false;
		}
	}

	void SceneEnd()
	{
		imgFader.enabled = true;
		FadeToBlack();
		
		// Snaps the last few percent to fully black.
		if(imgFader.color.a >= 0.95f)
		{
			imgFader.color = Color.black;
		}
		
		if(imgFader.color.a >= 0.5f)
		{
			goImages.SetActive(true);
		}
	}

	void FadeToClear() 
	{
		imgFader.color = Color.Lerp(imgFader.color, Color.clear, FadeSpeed * Time.deltaTime);
	}

	void FadeToBlack ()
	{
		imgFader.color = Color.Lerp(imgFader.color, Color.black, FadeSpeed * Time.deltaTime);
	}

	// Called from the outside or from within our script wherever we want
	public void FncLoadScene(string sceneName)
	{
		// The fades use scaled deltaTime, which is 0 while paused, so timeScale is restored first
		// or the fade to black would stall.
		Time.timeScale = 1.0f;
		isSceneEnding = true;

		StartCoroutine(Loading(sceneName));

		if(GameObject.FindGameObjectWithTag(Tags.GameAudio))
		{
			GameObject.FindGameObjectWithTag(Tags.GameAudio).GetComponent<AudioSource>().UnPause();
			GameObject.FindGameObjectWithTag(Tags.GameAudio).GetComponent<AudioSource>().enabled = true;
		}
		
	}

	IEnumerator Loading(string sceneName)
	{
		// Start an asynchronous operation to load the scene that was passed to the LoadScene coroutine.
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		
		// Checks the load once per frame and updates the text each time.
		while (!async.isDone)
		{
			AnimateLoadingText();
			
			yield return null;
		}
	}

	void AnimateLoadingText()
	{
		// Unscaled time keeps the text animating however the timeScale is set.
		txtLoadingTimer += Time.unscaledDeltaTime;
		
		// The text cycles through four frames of 0.5 s each, and the timer wraps to zero at 2 s.
		if(txtLoadingTimer >= 0.0f && txtLoadingTimer < 0.5f)
		{
			txtLoading.text = "Loading";
		}
		
		if(txtLoadingTimer >= 0.5f && txtLoadingTimer < 1.0f)
		{
			txtLoading.text = ".Loading.";
		}
		
		if(txtLoadingTimer >= 1.0f && txtLoadingTimer < 1.5f)
		{
			txtLoading.text = "..Loading..";
		}
		
		if(txtLoadingTimer >= 1.5f && txtLoadingTimer < 2.0f)
		{
			txtLoading.text = "...Loading...";
		}
		
		if(txtLoadingTimer >= 2.0f)
		{
			txtLoadingTimer = 0.0f;
		}
	}
	}
