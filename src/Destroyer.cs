/*
 * On each trigger entry, adds one point while the player's booster is on. It then destroys the
 * entering collider's parent object, unless the collider is named Track_long. The point is counted
 * before the name check, so a Track_long entry also scores.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour 
{

	private Player player;
	private CanvasManager canvasManager;
	private GameManager gameManager;
	
	void Start()
	{
		player = GameObject.Find("Player").GetComponent<Player>();
		canvasManager = GameObject.Find("Canvas").GetComponent<CanvasManager>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void OnTriggerEnter (Collider other)
	{

		if (player.boosterOn) 
		{
			canvasManager.Add1Point ();
		}

		if(other.gameObject.name != "Track_long")
		{
			Destroy(other.transform.parent.gameObject);
		}
	}

}
