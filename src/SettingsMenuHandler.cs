/*
 * Drives a settings screen: it restores the music, sound-effect and tutorial toggles from
 * PlayerPrefs, keeps the Facebook login and logout buttons in step with the SDK's login state, and
 * grants a one-time credit bonus on the first successful login. Each toggle shows one object of an
 * on/off pair and writes 0 or 1 under its key. The login, invite, tutorial, credits and link
 * handlers play the shared click clip when 'Sfx' is absent or 1. The 'FBOnce' key, set by the
 * login paths, hides the earn-credits prompts and blocks a second bonus.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook.Unity;
using Facebook.MiniJSON;
using System.Collections.Generic;
using GameSlyce;
using GooglePlayGames;

public class SettingsMenuHandler : MonoBehaviour {
	public GameObject FBInviteMenu;
	/// <summary>
	/// Set in Start to this component's own object; the invite paths hide it when they open the
	/// invite menu.
	/// </summary>
	private GameObject SettingsMenu;
	public GameObject FBLoginButton;
	public GameObject FBLogoutButton;
	public GameObject FBLoginButtonMain;
	public GameObject EarnCreditsTextMain;
	public GameObject MusicOnButton;
	public GameObject MusicOffButton;
	public GameObject SfxOnButton;
	public GameObject SfxOffButton;
	public GameObject EarnCreditsText;
	public GameObject TutorialOnButton;
	public GameObject TutorialOffButton;
	public int grcredits;
	public GameObject PopupPanel;
	public Text creditsEarnedText;
	public FBLnIManager fbManager;
	private AudioSource MenuScreenAudioSource;
	private CanvasManager canvas;
	public GameObject SettingsBG;
	public GameObject CreditsBG;
	void Awake()
	{
		// Find returns only active objects with the exact name, so these three must be active when
		// this awakes, or GetComponent is called on null and throws; the button handlers rely on
		// the first two.
		MenuScreenAudioSource = GameObject.Find("MenuScreensAudioSource").GetComponent<AudioSource>();
		canvas = GameObject.Find ("Canvas").GetComponent<CanvasManager> ();
		fbManager = GameObject.Find ("FBInviteMenu").GetComponent<FBLnIManager> ();
	}
	void FBLogin()
	{
	
		FB.LogInWithPublishPermissions (new List<string>() {"publish_actions"}, LoginCallback);
	
	}
	/// <summary>
	/// Runs when FB.Init, started from Start, completes. Beyond what Start's initialised branch
	/// does, it also hides the main-screen login button when logged in, and sets the main
	/// earn-credits prompt too when logged out.
	/// </summary>
	void StartInitCallback()
	{
		FB.ActivateApp();
		if(FB.IsLoggedIn)
		{
			
			FBLoginButton.gameObject.SetActive(false);
			FBLogoutButton.gameObject.SetActive(true);
			EarnCreditsText.gameObject.SetActive(false);
			FBLoginButtonMain.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("FBOnce", 1);
		}
		else
		{
			FBLoginButton.gameObject.SetActive(true);
			FBLogoutButton.gameObject.SetActive(false);
			// 'FBOnce' means the first-login bonus was already given, so neither prompt offering
			// credits is shown.
			if (PlayerPrefs.HasKey ("FBOnce")) {
				EarnCreditsText.gameObject.SetActive (false);
				EarnCreditsTextMain.gameObject.SetActive (false);
			} else {
				EarnCreditsText.gameObject.SetActive (true);
				EarnCreditsTextMain.gameObject.SetActive (true);
			}
		}
	}
	void onHideUnity(bool isGameShown)
	{
		if(!isGameShown)
		{
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
	// Use this for initialization
	void Start () {
		// This replaces the inspector reference with the scene object "MusicOnBG", so MusicOn and
		// MusicOff toggle that object from here on. It is found before the stored "Music" value can
		// hide it, since Find sees only active objects.
		MusicOnButton = GameObject.Find("MusicOnBG");
		// A stored 0 shows the off object and 1 the on object; with no key or any other value the
		// objects keep their scene state.
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 0) {
				SfxOnButton.gameObject.SetActive (false);
				SfxOffButton.gameObject.SetActive (true);
			} else if (sfx == 1) {
				SfxOnButton.gameObject.SetActive (true);
				SfxOffButton.gameObject.SetActive (false);
			}
		}
		// Same rule for 'Music', applied to the object found above; the local is named sfx but
		// holds the music value.
		if (PlayerPrefs.HasKey ("Music")) {
			int sfx = PlayerPrefs.GetInt ("Music");
			if (sfx == 0) {
				MusicOnButton.gameObject.SetActive (false);
				MusicOffButton.gameObject.SetActive (true);
			} else if (sfx == 1) {
				MusicOnButton.gameObject.SetActive (true);
				MusicOffButton.gameObject.SetActive (false);
			}
		}
		// If the SDK is already initialised the buttons are set now; otherwise FB.Init runs and
		// StartInitCallback sets them once it finishes.
		if(FB.IsInitialized)
		{
			
			if(FB.IsLoggedIn)
			{
				FBLoginButton.gameObject.SetActive(false);
				FBLogoutButton.gameObject.SetActive(true);
				EarnCreditsText.gameObject.SetActive(false);
				PlayerPrefs.SetInt ("FBOnce", 1);
			}
			else
			{
				FBLoginButton.gameObject.SetActive(true);
				FBLogoutButton.gameObject.SetActive(false);
			}
		}
		else
		{
			FB.Init(StartInitCallback,onHideUnity);
		}
		SettingsMenu = this.gameObject;
		// This runs right after the branch above, so while FB.Init is pending the prompt follows
		// the stored flag until StartInitCallback updates it.
		if (PlayerPrefs.HasKey ("FBOnce")) {
			EarnCreditsText.gameObject.SetActive (false);
		} else {
			EarnCreditsText.gameObject.SetActive (true);
		}
		// GetInt yields 0 for a missing key, so a fresh install shows the tutorial as on; 1,
		// written by TutorialOff, means off.
		int tutorialPos = PlayerPrefs.GetInt ("Tutorial");
		if (tutorialPos == 0) {
			TutorialOnButton.gameObject.SetActive (true);
			TutorialOffButton.gameObject.SetActive (false);
		} else {
			TutorialOnButton.gameObject.SetActive (false);
			TutorialOffButton.gameObject.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () {
		// Re-reads 'Tutorial' every frame, so a value written by other code shows here without a
		// call to TutorialOn or TutorialOff.
		int tutorialPos = PlayerPrefs.GetInt ("Tutorial");
		if (tutorialPos == 0) {
			TutorialOnButton.gameObject.SetActive (true);
			TutorialOffButton.gameObject.SetActive (false);
		} else {
			TutorialOnButton.gameObject.SetActive (false);
			TutorialOffButton.gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Stores 0 under 'Music', the value Start reads back to show the off object.
	/// </summary>
	public void MusicOff()
	{
		MusicOnButton.gameObject.SetActive (false);
		MusicOffButton.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("Music", 0);
	}
	public void MusicOn()
	{
		MusicOnButton.gameObject.SetActive (true);
		MusicOffButton.gameObject.SetActive (false);
		PlayerPrefs.SetInt ("Music", 1);
	}
	public void SfxOff()
	{
		SfxOnButton.gameObject.SetActive (false);
		SfxOffButton.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("Sfx", 0);
	}
	public void SfxOn()
	{
		SfxOnButton.gameObject.SetActive (true);
		SfxOffButton.gameObject.SetActive (false);
		PlayerPrefs.SetInt ("Sfx", 1);
	}
	public void LoginToFB()
	{
		// A missing 'Sfx' key counts as on, so the click plays on first use before any toggle is
		// pressed.
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			}
		}
		else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		FB.LogInWithPublishPermissions (new List<string>() {"publish_actions"}, LoginCallback);
	}
	/// <summary>
	/// When the SDK reports a login, the raw result is parsed as JSON and its 'user_id' stored
	/// under 'FbId'. Without 'FBOnce', it opens the popup showing 50, adds 50 to stored 'GRCredits'
	/// and sets 'FBOnce' so the bonus is not given again; e.g. 120 stored credits become 170. With
	/// 'FBOnce', only buttons and prompts switch. Whatever the outcome, it then asks for read
	/// permissions, whose result goes to LoginCallback2.
	/// </summary>
	void LoginCallback(IResult result)
	{
		if(FB.IsLoggedIn)
		{
		Dictionary<string, object> data = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
 
		Debug.Log(data["user_id"].ToString());
		PlayerPrefs.SetString("FbId", data["user_id"].ToString());
			
			if (PlayerPrefs.HasKey ("FBOnce")) {
				FBLoginButton.gameObject.SetActive (false);
				FBLogoutButton.gameObject.SetActive (true);
				EarnCreditsText.gameObject.SetActive (false);
				FBLoginButtonMain.gameObject.SetActive (false);
				EarnCreditsTextMain.gameObject.SetActive (false);
			} else {
				PopupPanel.gameObject.SetActive (true);
				creditsEarnedText.text = "" + 50;
				FBLoginButton.gameObject.SetActive (false);
				FBLogoutButton.gameObject.SetActive (true);
				EarnCreditsText.gameObject.SetActive (false);
				FBLoginButtonMain.gameObject.SetActive (false);
				EarnCreditsTextMain.gameObject.SetActive (false);
				PlayerPrefs.SetInt ("FBOnce", 1);
				int grcredits = PlayerPrefs.GetInt ("GRCredits");
				grcredits += 50;
				PlayerPrefs.SetInt ("GRCredits", grcredits);
			}
		}
			FB.LogInWithReadPermissions (new List<string>() {"public_profile", "email", "user_friends"}, LoginCallback2);
	}
	void LoginCallback2(IResult result)
	{

	}
	/// <summary>
	/// Switches only the settings buttons; the main-screen login button and the stored 'FbId' are
	/// left as they are.
	/// </summary>
	public void FBLogout()
	{
		if (!PlayerPrefs.HasKey ("Sfx") || PlayerPrefs.GetInt ("Sfx") == 1) {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play();
		}
		FB.LogOut ();
		FBLoginButton.gameObject.SetActive(true);
		FBLogoutButton.gameObject.SetActive(false);
	}
	/// <summary>
	/// When logged in it swaps this menu for the invite menu and has the invite manager load
	/// friends; otherwise it asks for read permissions including user_friends and leaves the swap
	/// to InviteCallBack.
	/// </summary>
	public void FBInvite()
	{
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			}
		}
		else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		if (FB.IsLoggedIn) {
			FBLoginButton.gameObject.SetActive (false);
			FBLogoutButton.gameObject.SetActive (true);
			SettingsMenu.gameObject.SetActive (false);
			FBInviteMenu.gameObject.SetActive (true);
			fbManager.LoadInvitableFriends ();
		} else {
			FB.LogInWithReadPermissions (new List<string>() {"public_profile", "email", "user_friends"}, InviteCallBack);
		}
		
	}
	/// <summary>
	/// Stores the user id when present, then, if logged in, makes the same menu swap as FBInvite,
	/// hides both login buttons and both earn-credits prompts and sets 'FBOnce'. Unlike
	/// LoginCallback, this path sets 'FBOnce' without adding the 50 credits.
	/// </summary>
	void InviteCallBack(IResult result)
	{
		

		Dictionary<string, object> data = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
 
		// Only a login that succeeded holds a "user_id" entry.
		if (data.ContainsKey ("user_id")) {
			Debug.Log(data["user_id"].ToString());
			PlayerPrefs.SetString("FbId", data["user_id"].ToString());
		}
		
		if(FB.IsLoggedIn)
		{
			FBLoginButton.gameObject.SetActive (false);
			FBLogoutButton.gameObject.SetActive (true);
			FBLoginButtonMain.gameObject.SetActive (false);
			EarnCreditsTextMain.gameObject.SetActive (false);
			SettingsMenu.gameObject.SetActive (false);
			FBInviteMenu.gameObject.SetActive (true);
			EarnCreditsText.gameObject.SetActive (false);
			fbManager.LoadInvitableFriends ();
			PlayerPrefs.SetInt ("FBOnce", 1);
		} else {
			// A cancelled or failed login leaves the settings menu as it was; the invite button
			// asks again.
		}
	}
	/// <summary>
	/// Writes 1, the value Start and Update treat as off.
	/// </summary>
	public void TutorialOff()
	{
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			}
		}
		else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		TutorialOnButton.gameObject.SetActive(false);
		TutorialOffButton.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("Tutorial", 1);
	}
	public void TutorialOn()
	{
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			}
		}
		else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		TutorialOnButton.gameObject.SetActive (true);
		TutorialOffButton.gameObject.SetActive(false);
		PlayerPrefs.SetInt ("Tutorial", 0);
	}
	/// <summary>
	/// Swaps the settings background for the credits background; StartAnimation enables the credits
	/// Animator two seconds later.
	/// </summary>
	public void Credits()
	{
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			}
		}
		else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		SettingsBG.gameObject.SetActive (false);
		CreditsBG.gameObject.SetActive (true);
		StartCoroutine (StartAnimation ());
	}
	/// <summary>
	/// WaitForSeconds counts scaled time, so while onHideUnity holds timeScale at 0 the delay does
	/// not advance.
	/// </summary>
	IEnumerator StartAnimation()
	{
		yield return new WaitForSeconds(2.0f);
		CreditsBG.GetComponent<Animator> ().enabled = true;
	}
	/// <summary>
	/// Disabling the Animator here means the next Credits call again waits two seconds before the
	/// animation starts.
	/// </summary>
	public void BackFromCredits()
	{
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			}
		}
		else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		SettingsBG.gameObject.SetActive (true);
		CreditsBG.gameObject.SetActive (false);
		CreditsBG.GetComponent<Animator> ().enabled = false;
	}
	public void RateUS()
	{
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			}
		}
		else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		// OpenURL hands the address to the platform, which opens it outside the game.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.runner");
	}
	public void OtherGames()
	{
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.ButtonClick;
				MenuScreenAudioSource.Play ();
			}
		}
		else {
			MenuScreenAudioSource.clip = canvas.ButtonClick;
			MenuScreenAudioSource.Play ();
		}
		Application.OpenURL("https://play.google.com/store/search?q=pub:Example+Studio");
	}
}
