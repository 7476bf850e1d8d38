using UnityEngine;

public class ArrowSet : MonoBehaviour 
{
	public float torue;
	Rigidbody2D rig2d;
	// Use this for initialization
	void Start () 
	{
		rig2d = GetComponent<Rigidbody2D>();
	}
	
	// Called once per physics step
	void FixedUpdate () 
	{
		float movement=Input.GetAxis("Horizontal");

		// Negated so positive (right) input spins clockwise in 2D.
		rig2d.AddTorque(-movement*torue);
	
	}
}
