/*
 * Shows an interstitial as soon as the scene starts. When it is hidden, the script waits
 * interstitialDelay seconds and then loads nextScene asynchronously.
 */
using UnityEngine;
using System.Collections;

using Unity;
using Unity.Ads;

[AppIdentification(appId="replace_with_app_id", appSignature="replace_with_app_signature")]

public class BasicExampleScene : MonoBehaviour {
	public string nextScene = "BasicNextScene";
	public string interstitialLocation = "Level 1";

	public float interstitialDelay = 1;

	private void Start () {
		// The handler is registered before Show so it is already in place when the interstitial
		// closes.
		Interstitial.onHideInterstitialSuccess  = OnCloudHideInterstitial;
		Interstitial.Show();
	}

	private void OnCloudHideInterstitial (string id) {
		StartCoroutine(LoadNextScene());
	}

	private IEnumerator LoadNextScene () {
		yield return new WaitForSeconds(interstitialDelay);
		yield return Application.LoadLevelAsync(nextScene);
	}
}
