/*
 * Spins the object 5 degrees about Y per frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class CoinRotator : MonoBehaviour {

	void Start () 
	{
	}
	
	void Update () 
	{
		transform.Rotate (new Vector3 (0, 5f, 0));
	}
}
