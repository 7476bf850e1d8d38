using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class AdsViewer : MonoBehaviour {

	BannerView bannerView;

	private string datafromWebsite;

	// Use this for initialization
	void Start () {
		StartCoroutine (CheckOnWebsite ());
	}

	// The banner outlives the scene, so each scene load would stack another without this.
	void OnDestroy () {
		if (bannerView != null) {
			bannerView.Destroy ();
		}
	}

	IEnumerator CheckOnWebsite() {
		yield return null;

		if (PlayerPrefs.HasKey ("AdsDisable")) {
			
		}
		else {
			RequestBanner();
			bannerView.Show ();
		
		}

	}

	private void RequestBanner()
	{
		#if UNITY_ANDROID
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
		#else
		string adUnitId = "unexpected_platform";
		#endif

		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		// Load a banner ad.
		AdRequest request = new AdRequest.Builder().Build();

		bannerView.LoadAd(request);
	}
}
