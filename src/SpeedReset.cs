/*
 * Restores the player's speed: every entry by a 'Character'-tagged collider loads sensitivity from
 * the stored 'Speed' value and returns speedCheck to 0.
 */
using UnityEngine;

public class SpeedReset : MonoBehaviour {
	private MoveForward moveForward;
	private Player player;
	// Use this for initialization
	void Awake () {
		moveForward = GameObject.Find ("PlayerParent").GetComponent<MoveForward> ();
		player = GameObject.Find ("Player").GetComponent<Player> ();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Character") {
			// All three branches load the same value; any other speedCheck skips the load but is
			// still reset to 0.
			if (moveForward.speedCheck==-1)
			{
				// MoveForward.Start stores the base speed under "Speed".
				moveForward.sensitivity = PlayerPrefs.GetFloat("Speed");

			}
			else if (moveForward.speedCheck == 1)
			{
			
				moveForward.sensitivity = PlayerPrefs.GetFloat("Speed");
			}
			else if (moveForward.speedCheck == 0 )
			{
				moveForward.sensitivity = PlayerPrefs.GetFloat("Speed");}
			moveForward.speedCheck = 0;
		}
	}
}
