/*
 * On start, initializes the ads service and shows an ad if one is available.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

	// Use this for initialization
	void Start () {

        Advertisement.Initialize("APP_ID_PLACEHOLDER", "APP_SIGNATURE_PLACEHOLDER");

        if (Advertisement.availableCount > 0)
        {
            Advertisement.Show();
        }
	}
}
