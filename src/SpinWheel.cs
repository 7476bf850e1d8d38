/*
 * Spins a prize wheel and applies the prize. bclick hides the press button and cost text, plays
 * the press clip and starts DoSpin with a random total angle; DoSpin eases the wheel's z rotation
 * along animationCurve over the given seconds, then reads the prize from the 'WheelValue' string
 * in PlayerPrefs and adds it to 'GRCredits' or 'HeadStartCount'. The wheel's own AudioSource is
 * enabled for the spin and disabled when it ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SpinWheel : MonoBehaviour {
	public AnimationCurve animationCurve;
	private bool spinning;
	public string WheelValue;
	public Text ShowText;
	public string SelectedValue;
	public int grcredits;
	public int headtstartCount;
	public int spinCost = 25;
	public GameObject PressButton;
	public GameObject ExitButton;
	public GameObject CostText;
	public GameObject CoinAnimationObject1;
	private AudioSource MenuScreenAudioSource;
	private CanvasManager canvas;
	void Start () {
		MenuScreenAudioSource = GameObject.Find("MenuScreensAudioSource").GetComponent<AudioSource>();
		canvas = GameObject.Find ("Canvas").GetComponent<CanvasManager> ();
		spinning = false;
		PressButton.gameObject.SetActive(true);
		CostText.gameObject.SetActive(true);

	}
	void Update () {
		
		
	}
	public void bclick()
	{
		if (PlayerPrefs.HasKey ("Sfx")) {
			int sfx = PlayerPrefs.GetInt ("Sfx");
			if (sfx == 1) {
				MenuScreenAudioSource.clip = canvas.LuckySpinPress;
				MenuScreenAudioSource.Play ();
				// Enabling the wheel's own AudioSource ties its sound to the same 'Sfx' rule as
				// the press clip.
				gameObject.GetComponent<AudioSource> ().enabled = true;
			} 
		}
		else {
			MenuScreenAudioSource.clip = canvas.LuckySpinPress;
			MenuScreenAudioSource.Play ();
			gameObject.GetComponent<AudioSource> ().enabled = true;
		}
		CostText.gameObject.SetActive(false);
		PressButton.gameObject.SetActive (false);
		
		
		// The int overload of Random.Range excludes its maximum, so the angle is 2000 to 2999
		// degrees, about 5.6 to 8.3 turns, over 10 seconds.
		StartCoroutine(DoSpin(10.0f, Random.Range(2000,3000)));
		
	}
	/// <summary>
	/// Each frame sets the rotation to startAngle plus angle scaled by the curve at the elapsed
	/// fraction; e.g. with angle 2400, time 10 and a curve value of 0.5 at 5 seconds, the wheel is
	/// 1200 degrees past its start. The loop ends once timer reaches time, so the last pose uses
	/// the curve just below 1.
	/// </summary>
	public IEnumerator DoSpin(float time, float angle)
	{
		spinning = true;
		
		float timer = 0;
		// Read negated, as the angle is written below, so a later spin starts where the last ended.
		float startAngle = -transform.localEulerAngles.z;
		while(timer < time)
		{
			
			float endAngle = animationCurve.Evaluate(timer/time) * angle;
			// x and y stay at fixed values so only the z axis turns.
			transform.localEulerAngles = new Vector3(0.6026917f,0.1802826f, -(endAngle + startAngle));
			// Advancing by Time.deltaTime keeps the spin length in seconds at any frame rate;
			// yield return 0 waits one frame.
			timer += Time.deltaTime;    
			yield return 0;
		}
		ShowText.text =PlayerPrefs.GetString("WheelValue");
		SelectedValue =PlayerPrefs.GetString("WheelValue");
		ShowText.gameObject.GetComponent<Animator> ().enabled = true;
		// Both counters are read after the spin, so the prize is added to their stored values as
		// they stand now.
		grcredits = PlayerPrefs.GetInt ("GRCredits");
		headtstartCount = PlayerPrefs.GetInt ("HeadStartCount");
		// Prizes match as exact strings: 'NIL' shows the exit button, 'One Free Spin' brings back
		// the press button with no credit change, a credit value adds that number to 'GRCredits'
		// (100 stored and '75' gives 175), and the boosts add 3 or 5 to 'HeadStartCount'. Any
		// other string changes no counter or button.
		if (SelectedValue == "NIL") {
			PressButton.gameObject.SetActive (false);
			ExitButton.gameObject.SetActive (true);
		} else if (SelectedValue == "One Free Spin") {
			Debug.Log ("One Free Spin");
			PressButton.gameObject.SetActive (true);
			ExitButton.gameObject.SetActive (false);
		} else if (SelectedValue == "50") {
			CoinAnimationObject1.gameObject.SetActive(true);
			if (PlayerPrefs.HasKey ("Sfx")) {
				int sfx = PlayerPrefs.GetInt ("Sfx");
				if (sfx == 1) {
					CoinAnimationObject1.GetComponent<AudioSource> ().enabled = true;
				} 
			}
			else {
				CoinAnimationObject1.GetComponent<AudioSource> ().enabled = true;
			}
			
			PressButton.gameObject.SetActive (false);
			ExitButton.gameObject.SetActive (true);
			// Replaces the plain value shown above with the amount plus ' CREDITS'.
			ShowText.text = PlayerPrefs.GetString ("WheelValue") + " CREDITS";
			grcredits += 50;
			PlayerPrefs.SetInt ("GRCredits", grcredits);
		} else if (SelectedValue == "25") {
			CoinAnimationObject1.gameObject.SetActive(true);
			if (PlayerPrefs.HasKey ("Sfx")) {
				int sfx = PlayerPrefs.GetInt ("Sfx");
				if (sfx == 1) {
					CoinAnimationObject1.GetComponent<AudioSource> ().enabled = true;
				} 
			}
			else {
				CoinAnimationObject1.GetComponent<AudioSource> ().enabled = true;
			}

			PressButton.gameObject.SetActive (false);
			ExitButton.gameObject.SetActive (true);
			ShowText.text = PlayerPrefs.GetString ("WheelValue") + " CREDITS";
			grcredits += 25;
			PlayerPrefs.SetInt ("GRCredits", grcredits);
		} else if (SelectedValue == "75") {
			CoinAnimationObject1.gameObject.SetActive(true);
			if (PlayerPrefs.HasKey ("Sfx")) {
				int sfx = PlayerPrefs.GetInt ("Sfx");
				if (sfx == 1) {
					CoinAnimationObject1.GetComponent<AudioSource> ().enabled = true;
				} 
			}
			else {
				CoinAnimationObject1.GetComponent<AudioSource> ().enabled = true;
			}

			PressButton.gameObject.SetActive (false);
			ExitButton.gameObject.SetActive (true);
			ShowText.text = PlayerPrefs.GetString ("WheelValue") + " CREDITS";
			grcredits += 75;
			PlayerPrefs.SetInt ("GRCredits", grcredits);
		} else if (SelectedValue == "150") {
			CoinAnimationObject1.gameObject.SetActive(true);
			if (PlayerPrefs.HasKey ("Sfx")) {
				int sfx = PlayerPrefs.GetInt ("Sfx");
				if (sfx == 1) {
					CoinAnimationObject1.GetComponent<AudioSource> ().enabled = true;
				} 
			}
			else {
				CoinAnimationObject1.GetComponent<AudioSource> ().enabled = true;
			}

			PressButton.gameObject.SetActive (false);
			ExitButton.gameObject.SetActive (true);
			ShowText.text = PlayerPrefs.GetString ("WheelValue") + " CREDITS";
			grcredits += 150;
			PlayerPrefs.SetInt ("GRCredits", grcredits);
		} else if (SelectedValue == "Boost x 3") {
			PressButton.gameObject.SetActive (false);
			ExitButton.gameObject.SetActive (true);
			headtstartCount += 3;
			PlayerPrefs.SetInt ("HeadStartCount", headtstartCount);
		} else if (SelectedValue == "Boost x 5") {
			PressButton.gameObject.SetActive (false);
			ExitButton.gameObject.SetActive (true);
			headtstartCount += 5;
			PlayerPrefs.SetInt ("HeadStartCount", headtstartCount);
		}
		// Disabling the wheel's AudioSource stops the spin sound whatever the prize.
		gameObject.GetComponent<AudioSource> ().enabled = false;
		spinning = false;
	}
}
