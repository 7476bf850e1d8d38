using UnityEngine;

/// <summary>
/// Meant to record which tile a character's box touched, keyed on a collider named "REZ".
/// </summary>
public class CheckBooster : MonoBehaviour 
{
	/*
	 * This class is attached to a box collider on characters that is
	 * used to determin where the player hit a cube/platform. It check
	 * for the boosterOn boolean and sends the character box a collider by the
	 * player on OnTriggerEnter.
	 */

	public Player player;

	void Start()
	{
		player = GameObject.Find ("Player").GetComponent<Player> (); 
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log ("BoosterOn");
		if (other.gameObject.name == "REZ") 
		{
			Debug.Log("BoosterOn");
			Debug.Log (gameObject.transform.parent.gameObject.name);
			player.hitTile = gameObject.transform.parent.gameObject;
		}

		// Repeats the same assignment, but only while the booster is on.
		if (player.boosterOn == true) 
		{
			if (other.gameObject.name == "REZ") 
			{
				Debug.Log (gameObject.transform.parent.gameObject.name);
				player.hitTile = gameObject.transform.parent.gameObject;
			}	
		}
	}
}
