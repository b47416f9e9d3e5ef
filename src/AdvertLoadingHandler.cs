using UnityEngine;

/// <summary>
/// Sits on Pnl_AdvertLoading. While the panel shows, it waits a moment (unscaled, so a paused
/// game does not stop it), shows the interstitial, hides the panel and loads the kept scene, if any.
/// </summary>
public class AdvertLoadingHandler : MonoBehaviour {
	public float WaitTime = 1;
	private string sceneToLoad;
	private float timeShown;

	void Update () {
		timeShown += Time.unscaledDeltaTime;
		if (timeShown >= WaitTime) {
			UiManager.Instance.FncShowAdmobInterstitialAd();
			FncHidePnlAdvert();
			if (sceneToLoad != null) {
				transform.parent.GetComponentInChildren<SceneFader>().FncLoadScene(sceneToLoad);
				sceneToLoad = null;
			}
		}
	}

	public void FncHidePnlAdvert () {
		timeShown = 0;
		gameObject.SetActive(false);
	}

	public void FncLoadScene (string sceneName) {
		sceneToLoad = sceneName;
	}
}
