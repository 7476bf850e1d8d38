/*
 * Slows the player once per trigger: the first entry by a 'Character'-tagged collider changes
 * MoveForward.sensitivity and marks speedCheck -1.
 */
using UnityEngine;

public class SpeedDecrease : MonoBehaviour {
	private MoveForward moveForward;
	public GameObject EnteredObject;
	private int enteredOnce;
	void Start () {
		moveForward = GameObject.Find ("PlayerParent").GetComponent<MoveForward> ();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Character" && enteredOnce==0)
		{	

			// If subtracting would leave 1 or less it adds 2 instead: 3 becomes 5, while 4 becomes
			// 2.
			if (moveForward.sensitivity - 2f <= 1) {
				moveForward.sensitivity += 2f;
			} else {
				moveForward.sensitivity -= 2.0f;

			}
			moveForward.speedCheck = -1;
			enteredOnce+=1;
		}
			
	}
}
