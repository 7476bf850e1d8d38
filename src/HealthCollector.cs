/*
 * When a collider tagged Character enters the trigger, adds a life through CanvasManager and plays
 * the pickup sound. It also shows and animates the shared HealthAnimation image, then hides and
 * disables this pack. The sound plays when Sfx is 1 or was never saved; any other saved value
 * skips it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthCollector : MonoBehaviour {

    private CanvasManager canvasManager;

    private GameObject HealthAnimation;

    void Start()
    {
        HealthAnimation = GameObject.Find("HealthAnimation");

        canvasManager = GameObject.Find("Canvas").GetComponent<CanvasManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Character")
        {
            Debug.Log("Health Collected");

            // ----------------------------------
            canvasManager.Add1Life();
            // -----------------------------------

            // ----------------------------------------------- sfx
            if(PlayerPrefs.HasKey("Sfx") == true)
            {
                int checkSFX = PlayerPrefs.GetInt("Sfx");

                if (checkSFX == 1)
                {
                    gameObject.GetComponent<AudioSource>().enabled = true;
                    gameObject.GetComponent<AudioSource>().Play();
                }
            }

            else
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                gameObject.GetComponent<AudioSource>().Play();
            }

            HealthAnimation.GetComponent<Image>().enabled = true;

            HealthAnimation.GetComponent<Animator>().SetBool("added", true);
            HealthAnimation.GetComponent<Animator>().SetBool("reset", false);
            
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            // Disabling the collider stops later trigger entries, so passing through the pack
            // again adds no second life.
            gameObject.GetComponent<Collider>().enabled = false;

            
        }
    }
}
