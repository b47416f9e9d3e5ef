using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SceneFader : MonoBehaviour {
	public float FadeSpeed = 3;

	/// <summary>
	/// A scene starts fully black and fades in; isSceneEnding is set only by FncLoadScene.
	/// </summary>
	private bool isSceneStarting = true;
	private bool isSceneEnding;
	private GameObject goImages;
	private Image imgFader;
	private Image imgLoading;
	private Text txtLoading;
	private float loadingProgress;
	private float txtLoadingTimer;

	void Awake () {
		goImages = transform.GetChild(0).gameObject;
		imgFader = GetComponent<Image>();
		imgLoading = transform.GetChild(0).GetChild(0).GetComponent<Image>();
		txtLoading = transform.Find("Pnl_Holder/Text_Holder/Txt_Loading").GetComponent<Text>();

		goImages.SetActive(false);
		imgFader.gameObject.SetActive(true);
		imgFader.color = Color.black;
	}
	
	// Update is called once per frame
	void Update () {
		SceneStartEnd();
	}

	//If scene starting run SceneStart() else if scene ending run SceneEnd()
	private void SceneStartEnd() {
		if(isSceneStarting) {
			SceneStart();
		}
		if(isSceneEnding) {
			SceneEnd();
		}
	}

	private void SceneStart() {
		FadeToClear();
		//Turn off images when image has faded a bit so it looks better
		if(imgFader.color.a <= 0.5f) {
			goImages.SetActive(false);
		}

		//Turn off fader when color.a goes below .05
		if(imgFader.color.a <= 0.05f) {
			imgFader.color = Color.clear;
			imgFader.enabled = false;
			isSceneStarting = false;
		}
	}

	private void SceneEnd() {
		imgFader.enabled = true;
		FadeToBlack();
		//Turn on screen when color.a has reach max
		if(imgFader.color.a >= 0.95f) {
			imgFader.color = Color.black;
		}
		//Turn on images when color.a is above .5 so it doesn't look as abrupt
		if(imgFader.color.a >= 0.5f) {
			goImages.SetActive(true);
		}
	}

	private void FadeToClear() {
		imgFader.color = Color.Lerp(imgFader.color, Color.clear, FadeSpeed * Time.deltaTime);
	}

	private void FadeToBlack() {
		imgFader.color = Color.Lerp(imgFader.color, Color.black, FadeSpeed * Time.deltaTime);
	}

	//Called from FncGo class
	public void FncLoadScene(string sceneName) {
		// The time scale is set back to 1 first, because a paused game would stop the fade, which
		// uses scaled delta time.
		Time.timeScale = 1;
		sceneName = sceneName;
		isSceneEnding = true;
		StartCoroutine(Loading(sceneName));
		
		//If there is audio, enable it
		if(GameObject.FindGameObjectWithTag("GameAudio")) {
			GameObject.FindGameObjectWithTag("GameAudio").GetComponent<AudioSource>().UnPause();
			GameObject.FindGameObjectWithTag("GameAudio").GetComponent<AudioSource>().enabled = true;
		}
	}

	IEnumerator Loading(string sceneName) {
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		while(!async.isDone) {
			AnimateLoadingText();
			yield return null;
		}
	}

	private void AnimateLoadingText() {
		// Unscaled time keeps the dots moving even if the time scale is 0.
		txtLoadingTimer += Time.unscaledDeltaTime;
		if(txtLoadingTimer >= 0 && txtLoadingTimer < 0.5f) {
			txtLoading.text = "Loading";
		}
		if(txtLoadingTimer >= 0.5f && txtLoadingTimer <1) {
			txtLoading.text = ".Loading.";
		}
		if(txtLoadingTimer >= 1 && txtLoadingTimer < 1.5f) {
			txtLoading.text = "..Loading..";
		}
		if(txtLoadingTimer >= 1.5f && txtLoadingTimer < 2) {
			txtLoading.text = "...Loading...";
		}
		// The text repeats every 2 seconds in four half-second steps.
		if(txtLoadingTimer >= 2) {
			txtLoadingTimer = 0;
		}
	}
}
