/*
 * Puts the menu and camera animators back in their "default" state, closes the credits purchase
 * menu, re-shows both store tabs, and may reload the current scene based on two PlayerPrefs flags.
 * Nothing in the shown code calls the private DisableAnimator, so it must be invoked from outside
 * this script.
 */
using UnityEngine;

public class AnimatorDisabler : MonoBehaviour {

    public GameObject Menu;
    public GameObject Camera;
    public GameObject BuyCreditsMenu;
    public GameObject LifeTabStore;
    public GameObject GRCreditsTabStore;

	private void DisableAnimator () {
        // All four directional flags are cleared before "default" is set, so no earlier transition
        // condition stays true.
        Menu.gameObject.GetComponent<Animator>().SetBool("backright", false);
        Menu.gameObject.GetComponent<Animator>().SetBool("right", false);
        Menu.gameObject.GetComponent<Animator>().SetBool("back", false);
        Menu.gameObject.GetComponent<Animator>().SetBool("left", false);
        Menu.gameObject.GetComponent<Animator>().SetBool("default", true);
       
        Camera.gameObject.GetComponent<Animator>().SetBool("resetright", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("right", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("reset", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("left", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("default", true);

        BuyCreditsMenu.gameObject.SetActive(false);
        LifeTabStore.gameObject.SetActive(true);
        GRCreditsTabStore.gameObject.SetActive(true);

        // GetInt returns 0 when the key is missing, so a profile that never stored "Tutorial" also
        // triggers the reload.
        int tutorial = PlayerPrefs.GetInt("Tutorial");
        if (tutorial == 0)
        {
            Application.LoadLevel(Application.loadedLevel);
        }

        if (PlayerPrefs.HasKey("WorldChanged"))
        {
            // The key is deleted before reloading, so the next run of this method does not reload
            // again for the same world change.
            PlayerPrefs.DeleteKey("WorldChanged");
            Application.LoadLevel(Application.loadedLevel);
        }
	}
}
