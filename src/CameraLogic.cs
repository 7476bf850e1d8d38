using UnityEngine;

public class CameraLogic : MonoBehaviour {
    
    public Transform player;
	// Use this for initialization
	void Start () 
    {
        // Runs once; the Player found here is kept even if another one appears later.
        player = FindObjectOfType<Player>().transform;
	}
	// Update is called once per frame
	void Update () 
    {
        // Copies only rotation, not position.
        transform.rotation = player.rotation;
	}
}
