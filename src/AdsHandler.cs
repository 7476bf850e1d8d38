/*
 * Plays a rewarded video when the player asks for one, trying AdColony first and falling back to
 * Unity Ads. On a finished video it adds creditsEarned to the "GRCredits" total stored in
 * PlayerPrefs and opens the reward popup. Start must run before any button handler, because it
 * looks up the audio source and the CanvasManager that every public method uses. The life-page
 * path uses Unity Ads only, and on a finished video it hands control to the canvas's continue
 * method instead of paying credits.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class AdsHandler : MonoBehaviour {
	public GameObject PopupPanel;


	public GameObject PopupPanelNoAds;

	public Text CreditsEarnedText;

	/// <summary>
	/// Credits paid per finished video, and also the number shown in CreditsEarnedText.
	/// </summary>
	public int creditsEarned ;
	/// <summary>
	/// Working copy that is reloaded from PlayerPrefs before each payout. For example, with 40
	/// stored and creditsEarned at 10, 50 is written back.
	/// </summary>
	public int grCredits;

	public GameObject WatchVideoButton;


	private bool AdColonyCheck ;
	private AudioSource MenuScreenAudioSource;

	private CanvasManager canvas;
	void Awake ()
	{
		// Awake runs before any button can call ShowAd, so the AdColony finish callback is
		// registered first.
		AdColony.Configure("1.0", "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID");
		AdColony.OnVideoFinished = OnVideoFinished;
	}


	void Start()	
	{

		// Both lookups are by object name, so objects with exactly these names must be active in
		// the scene when Start runs.
		MenuScreenAudioSource = GameObject.Find("MenuScreensAudioSource").GetComponent<AudioSource>();
		canvas = GameObject.Find("Canvas").GetComponent<CanvasManager>();

		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		} 

	}


	public void ShowAd()
	{


		// The click sound plays when the "Sfx" key is missing or holds 1. Any other stored value
		// keeps it silent.
		if (PlayerPrefs.HasKey ("Sfx")) {

			int SfxVal = PlayerPrefs.GetInt ("Sfx");
			if (SfxVal == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			} else {
			}
		} else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}


		Debug.Log ("WatchVideo");
		// Unity Ads is tried only when AdColony has no rewarded video ready for the zone.
		if (AdColony.IsV4VCAvailable("YOUR_ADCOLONY_ZONE_ID")) {
			Debug.Log ("Ad Colony");
			AdColony.ShowV4VC(false,"YOUR_ADCOLONY_ZONE_ID");
		} else {
			Debug.Log ("UnityAds");
			ShowOptions options = new ShowOptions ();
			// Unity Ads calls this handler when the video closes, and only a Finished result pays
			// out.
			options.resultCallback = AdCallbackhandler;

			if (Advertisement.IsReady()) {
				Debug.Log ("Unity Ads Show");
				Advertisement.Show (null, options);
			}
			else 
			{
				// Neither provider has a video ready, so no reward is given and the player only
				// sees the popup.
				PopupPanelNoAds.gameObject.SetActive(true);
			}
		}


			


	}



	/// <summary>
	/// Uses Unity Ads only. The life-page panel is hidden first, and LifePageAdCallbackhandler shows it
	/// again on a skip or failure, as this does when no video is ready.
	/// </summary>
	public void ShowAdLifePage()
	{
		canvas.LifePageAds.gameObject.SetActive (false);


		if (PlayerPrefs.HasKey ("Sfx")) {

			int SfxVal = PlayerPrefs.GetInt ("Sfx");
			if (SfxVal == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			} else {
			}
		} else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}


		Debug.Log ("WatchVideo");

			Debug.Log ("UnityAds");
			ShowOptions options = new ShowOptions ();
			options.resultCallback = LifePageAdCallbackhandler;

			if (Advertisement.IsReady()) {
				Debug.Log ("Unity Ads Show");
				Advertisement.Show (null, options);
			}
			else 
			{
				PopupPanelNoAds.gameObject.SetActive(true);
				// Shows the life-page panel again because no video will play to replace it.
				canvas.LifePageAds.gameObject.SetActive (true);
			}


	}
		
	public void CloseNoAdsPopup ()
	{
		


		if (PlayerPrefs.HasKey ("Sfx")) {

			int SfxVal = PlayerPrefs.GetInt ("Sfx");
			if (SfxVal == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			} else {
			}
		} else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		// Closing this popup also hides the watch-video button.
		WatchVideoButton.gameObject.SetActive (false);
		PopupPanelNoAds.gameObject.SetActive(false);
	}

	/// <summary>
	/// Credits the reward without reading adWasShown.
	/// </summary>
	void OnVideoFinished(bool adWasShown)
	{
		CreditsEarnedText.text = "" + creditsEarned;

		// GetInt yields 0 when the key is absent, so the first payout starts from zero.
		grCredits = PlayerPrefs.GetInt("GRCredits");

		grCredits += creditsEarned;

		PlayerPrefs.SetInt("GRCredits", grCredits);

		WatchVideoButton.gameObject.SetActive (false);
		PopupPanel.gameObject.SetActive(true);
		Debug.Log ("On Video Finished Counter "  );
	}

	void OnV4VCResult(bool success, string currencyName, int amount)
	{
		Debug.Log ("AdColonyResult");
		if (success) {
			CreditsEarnedText.text = "" + creditsEarned;

			grCredits = PlayerPrefs.GetInt("GRCredits");

			grCredits += creditsEarned;

			PlayerPrefs.SetInt("GRCredits", grCredits);

			WatchVideoButton.gameObject.SetActive (false);
			PopupPanel.gameObject.SetActive(true);
		}

	}





	void AdCallbackhandler (ShowResult result){


		switch (result) {
		case ShowResult.Finished:
			CreditsEarnedText.text = "" + creditsEarned;

			grCredits = PlayerPrefs.GetInt("GRCredits");

			grCredits += creditsEarned;

			PlayerPrefs.SetInt("GRCredits", grCredits);

			WatchVideoButton.gameObject.SetActive (false);
			PopupPanel.gameObject.SetActive(true);
			break;

		case ShowResult.Skipped:
			break;

		case ShowResult.Failed:
			break;
		}	
		}

	void LifePageAdCallbackhandler (ShowResult result){


		switch (result) {
		case ShowResult.Finished:
			// A finished video continues the game through the canvas rather than paying credits.
			canvas.OnContinueYESLifePage ();
			break;

		case ShowResult.Skipped:
			canvas.LifePageAds.gameObject.SetActive (true);
			break;

		case ShowResult.Failed:
			canvas.LifePageAds.gameObject.SetActive (true);
			break;
		}	
	}








			
	 /// <summary>
	 /// Pauses game time while a Unity ad is showing. It waits one frame before polling isShowing,
	 /// then restores the earlier scale, so 0.5 comes back as 0.5.
	 /// </summary>
	 IEnumerator WaitForAd()
	{
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing) {
			yield return null;
		}

		Time.timeScale = currentTimeScale;
	}


	/// <summary>
	/// Dismisses the reward popup once the player acknowledges it.
	/// </summary>
	public void AdViewed() {

		if (PlayerPrefs.HasKey ("Sfx")) {

			int SfxVal = PlayerPrefs.GetInt ("Sfx");
			if (SfxVal == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			} else {
			}
		} else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}


		PopupPanel.gameObject.SetActive(false);
	}

}
