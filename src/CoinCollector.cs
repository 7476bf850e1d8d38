/*
 * When a collider tagged Character enters this coin's trigger, shows and animates the shared
 * CoinAnimation image and plays the coin's sound. It then adds one credit through the Canvas
 * object's CanvasManager and disables the coin's mesh and collider. Both scene objects are looked
 * up by name in Start, so they must exist and be active by then.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class CoinCollector : MonoBehaviour 
{
    private CanvasManager canvasManager;

    private GameObject CoinTakenAnimation;

    void Start()
    {
        CoinTakenAnimation = GameObject.Find("CoinAnimation");

        canvasManager = GameObject.Find("Canvas").GetComponent<CanvasManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Character")
        {
			CoinTakenAnimation.GetComponent<Image>().enabled = true;
			// ----------------------------------------------- sfx
			if(PlayerPrefs.HasKey("Sfx") == true)
			{
				// Sound plays when Sfx is 1 or when the key was never saved; any other saved value
				// keeps the coin silent.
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

            // ----------------------------------------------- animation
            CoinTakenAnimation.GetComponent<Animator>().SetBool("added", true);
            // CoinDisabler writes these same two Animator parameters the opposite way round.
            CoinTakenAnimation.GetComponent<Animator>().SetBool("reset", false);

            // ----------------------------------------------- points
            canvasManager.Add1GRCredit();

            // The mesh is hidden and the trigger turned off, so passing through the coin again
            // adds nothing.
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<Collider>().enabled = false;
        }
    }
}
