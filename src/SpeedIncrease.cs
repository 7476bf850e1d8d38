/*
 * A trigger that, only on its first entry by a 'Character'-tagged collider, adds 2 to
 * MoveForward.sensitivity and sets speedCheck to 1.
 */
using UnityEngine;

public class SpeedIncrease : MonoBehaviour {
	private MoveForward moveForward;
	private int enteredonce;
	// Use this for initialization
	void Start () {
		moveForward = GameObject.Find ("PlayerParent").GetComponent<MoveForward> ();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Character" && enteredonce==0)
		{	
			moveForward.sensitivity += 2f;
			moveForward.speedCheck = 1;
			enteredonce+=1;
		}

	}
}
