using UnityEngine;
using System.Collections;

using Unity;
using Unity.Ads;

[AppIdentification(appId="replace_with_app_id", appSignature="replace_with_app_signature")]

public class AdvancedExampleScene : MonoBehaviour {
	public string nextScene = "AdvancedNextScene";
	public string interstitialLocation = "Level 1";

	public float interstitialDelay = 1;

	/// <summary>
	/// Flow: start the session, cache, show after a delay, then load the next scene once the advert
	/// is hidden. Each assignment replaces any earlier handler.
	/// </summary>
	private void Start () {
		Debug.Log("Loading UnityCloud v" + CloudConstants.kVersion);

		// Register info
		Interstitial.onStartSessionSuccess      = OnCloudStartSession;
		Interstitial.onStartSessionError        = OnCloudError;
		Interstitial.onCacheInterstitialSuccess = OnCloudCacheInterstitial;
		Interstitial.onCacheInterstitialError   = OnCloudError;
		Interstitial.onShowInterstitialSuccess  = OnCloudShowInterstitial;
		Interstitial.onShowInterstitialError    = OnCloudError;
		Interstitial.onHideInterstitialSuccess  = OnCloudHideInterstitial;
		Interstitial.onHideInterstitialError    = OnCloudError;

		// Handlers are set above, before this call, so the success callback can't be missed.
		Interstitial.StartSession(); // This can be put at any point of the application before Cache() and Show()
	}

	private void OnCloudStartSession () {
		Debug.Log("Cloud session started");
		Interstitial.Cache(interstitialLocation); // This can be called at any point before Show()
	}

	private void OnCloudCacheInterstitial (string id) {
		Debug.Log("Interstitial cached: " + id);
		StartCoroutine(ShowInterstitial());
	}

	private IEnumerator ShowInterstitial () {
		// WaitForSeconds uses scaled time. At this point the time scale is still 1.
		yield return new WaitForSeconds(interstitialDelay);
		Interstitial.Show(interstitialLocation);      // Load interstitial
	}

	private void OnCloudShowInterstitial (string id) {
		Debug.Log("Interstitial shown: " + id);
		// This freezes gameplay while the advert covers the screen.
		Time.timeScale = 0;
	}

	private void OnCloudHideInterstitial (string id) {
		Debug.Log("Interstitial hidden: " + id);
		// This must run before the delayed load, because a scaled wait would never finish at a
		// time scale of 0.
		Time.timeScale = 1;

		// Load a new scene
		StartCoroutine(LoadNextScene());
	}

	private IEnumerator LoadNextScene () {
		yield return new WaitForSeconds(interstitialDelay);
		yield return Application.LoadLevelAsync(nextScene);
	}

	// For simplicity, error callback won't be used across the rest of the examples
	private void OnCloudError (System.Exception error) {
		// Errors are only logged. Nothing is retried.
		Debug.LogError("Cloud error: " + error.ToString());
	}
}
