using UnityEngine;

/// <summary>
/// Jetpack pickup that starts the player's boost on contact with a Character-tagged collider.
/// </summary>
public class FuelCollector : MonoBehaviour 
{

	private Player player;

	void Start()
	{
		player = GameObject.Find("Player").GetComponent<Player>();
	}

	void OnTriggerEnter(Collider other)
	{
	
		if (other.gameObject.tag == "Character")
		{
            Debug.Log("JetPack Collected");
            player.Boost ();

			// ----------------------------------------------- sfx
			if(PlayerPrefs.HasKey("Sfx") == true)
			{
				int checkSFX = PlayerPrefs.GetInt("Sfx");
				
				if(checkSFX == 1)
				{
                    gameObject.GetComponent<AudioSource>().enabled = true;
					gameObject.GetComponent<AudioSource>().Play ();
				}
			}
			
			else
			{
                gameObject.GetComponent<AudioSource>().enabled = true;
				gameObject.GetComponent<AudioSource>().Play ();
			}

			// The mesh is hidden and the trigger turned off, so entering it again does not call
			// Boost again.
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<Collider>().enabled = false;

		}

	}
}
