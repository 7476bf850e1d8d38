/*
 * Switches off this object's Animator when DisableCreditsAnimation is invoked.
 */
using UnityEngine;

public class CreditsAnimationDisabler : MonoBehaviour 
{
	
	void DisableCreditsAnimation()
	{
		gameObject.GetComponent<Animator> ().enabled = false;
	}
}
