/*
 * Sets up leaderboard and achievement access for a menu: Start finds the shared audio source and
 * canvas and may authenticate, and success leads to ProcessAuthentication loading achievements,
 * whose count is only logged. ShowLeaderBoard plays the click clip when 'Sfx' is absent or 1 and
 * opens the Social leaderboard UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;


/// <summary>
/// Activates Play Games as the Social platform and signs in at most once per true value of
/// UseGetterSetter.SignInPending.
/// </summary>
public class SocialManager : MonoBehaviour {
	
	private AudioSource MenuScreenAudioSource;
	private CanvasManager canvas;
	public static bool GoogleGameBool=false;

	public GameObject ladeimage;
	public UseGetterSetter boolBoy;
	public void Awake()
	{
	}
	// Use this for initialization
	void Start () {
		MenuScreenAudioSource = GameObject.Find("MenuScreensAudioSource").GetComponent<AudioSource>();
		canvas = GameObject.Find ("Canvas").GetComponent<CanvasManager> ();
		GooglePlayGames.PlayGamesPlatform.Activate ();
		Debug.Log ("SignInPending"+UseGetterSetter.SignInPending);
		if (UseGetterSetter.SignInPending == true) {
			// Cleared before Authenticate so that running Start again while the flag stays false
			// starts no second attempt.
			UseGetterSetter.SignInPending = false;
			Debug.Log ("SignInPending"+UseGetterSetter.SignInPending);
			Social.localUser.Authenticate (ProcessAuthentication);
		}


	}
	void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authentication successful");
			Social.LoadAchievements (ProcessLoadedAchievements);
		}
	}
	public void ShowLeaderBoard()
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

		Social.ShowLeaderboardUI ();
	}
	void ProcessLoadedAchievements (IAchievement[] achievements) {
		if (achievements.Length == 0)
			Debug.Log ("Error: no achievements found");
		else
			Debug.Log ("Got " + achievements.Length + " achievements");
	
	}
	
}
