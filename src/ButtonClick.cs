/*
 * Button handler that only writes a debug log line when clicked.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

	public void bclick()
	{
		Debug.Log ("bl");
	}
}
