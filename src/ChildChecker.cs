/*
 * When the object starts, reads the ChildCheck preference once. For 1, 2 or 3 it activates exactly
 * one of the coin, jetpack or health pack objects, and for 0 it hides all three. GameManager
 * writes that preference while spawning each tile, so the pickup shown is chosen by the value
 * current when this Start runs. Any other value leaves the three objects untouched.
 */
using UnityEngine;

public class ChildChecker : MonoBehaviour 
{

    public GameObject Coin;
    public GameObject JetPack;
    public GameObject HealthPack;

    void Start()
    {
        if (PlayerPrefs.GetInt("ChildCheck") == 0)
        {
            Coin.gameObject.SetActive(false);
            JetPack.gameObject.SetActive(false);
            HealthPack.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("ChildCheck") == 1)
        {
            Coin.gameObject.SetActive(true);
            JetPack.gameObject.SetActive(false);
            HealthPack.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("ChildCheck") == 2)
        {
            Coin.gameObject.SetActive(false);
            JetPack.gameObject.SetActive(true);
            HealthPack.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("ChildCheck") == 3)
        {
            Coin.gameObject.SetActive(false);
            JetPack.gameObject.SetActive(false);
            HealthPack.gameObject.SetActive(true);
        }
    }


    void Update()
    {
    }
}
