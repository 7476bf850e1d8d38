/*
 * Keeps the world shop's Use and Buy buttons, their overlays and the price label matching the
 * browsed world, re-reading PlayerPrefs every frame. "WorldBrowse" selects the world (1 to 4),
 * "WorldInUse" the active one, "WorldNBought" marks purchase and "GRCredits" holds the balance.
 * Each branch shows either the Use pair or the Buy pair, never both.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundMenuButtonToggler : MonoBehaviour {

    public GameObject BuyButton;
    public GameObject UseButton;
    public GameObject UseButtonOverlay;
    public GameObject BuyButtonOverlay;
    public Text WorldPriceText;

    /// <summary>
    /// Prices compared against the "GRCredits" balance; world 1 has no price because it is never
    /// offered for sale.
    /// </summary>
    public int world2price;
    public int world3price;
    public int world4price;
    /// <summary>
    /// Polling every frame means buttons follow PlayerPrefs changes made by other scripts without
    /// any explicit notification.
    /// </summary>
    void Update()
    {
        int worldsInUse = PlayerPrefs.GetInt("WorldInUse");

        int credits = PlayerPrefs.GetInt("GRCredits");
        // Any "WorldBrowse" value outside 1 to 4, including 0 from a missing key, matches no
        // branch and leaves the buttons as they were last set.
        if(PlayerPrefs.GetInt("WorldBrowse") == 1)
        {

            // World 1 skips the purchase check, so its Use button is always offered.
            UseButton.gameObject.SetActive(true);
            BuyButton.SetActive(false);
            BuyButtonOverlay.SetActive(false);

            // The Use overlay appears when the browsed world is already the one in use.
            if(worldsInUse == 1)
            {
                UseButtonOverlay.SetActive(true);
            }
            else
            {
                UseButtonOverlay.SetActive(false);
            }

         }
         else if (PlayerPrefs.GetInt("WorldBrowse") == 2)
         {

            // Only the key's presence counts as bought; its stored value is not read.
            if(PlayerPrefs.HasKey("World2Bought"))
            {

                UseButton.gameObject.SetActive(true);
                BuyButton.SetActive(false);
                BuyButtonOverlay.SetActive(false);

                if(worldsInUse == 2)
                {
                    UseButtonOverlay.SetActive(true);
                }
                else
                {
                    UseButtonOverlay.SetActive(false);
                }

            }
            else
            {

                UseButton.gameObject.SetActive(false);
                BuyButton.SetActive(true);
                UseButtonOverlay.SetActive(false);
                // The price label is written only while the Buy button is showing.
                WorldPriceText.text = "" + world2price;

                // With 40 credits and a price of 50 the Buy overlay is shown; at exactly 50
                // credits it is hidden, since the check is strictly less-than.
                if(credits < world2price)
                {
                    BuyButtonOverlay.SetActive(true);
                }
                else
                {
                    BuyButtonOverlay.SetActive(false);
                }



            }

         }
         else if (PlayerPrefs.GetInt("WorldBrowse") == 3)
         {

            // Same bought-or-buy logic as world 2, using the world 3 key and price.
            if(PlayerPrefs.HasKey("World3Bought"))
            {

                UseButton.gameObject.SetActive(true);
                BuyButton.SetActive(false);
                BuyButtonOverlay.SetActive(false);

                if(worldsInUse == 3)
                {
                    UseButtonOverlay.SetActive(true);
                }
                else
                {
                    UseButtonOverlay.SetActive(false);
                }

            }
            else
            {

                UseButton.gameObject.SetActive(false);
                BuyButton.SetActive(true);
                UseButtonOverlay.SetActive(false);
                WorldPriceText.text = "" + world3price;

                if(credits < world3price)
                {
                    BuyButtonOverlay.SetActive(true);
                }
                else
                {
                    BuyButtonOverlay.SetActive(false);
                }

            }

         }
         else if (PlayerPrefs.GetInt("WorldBrowse") == 4)
         {

            // Same logic for world 4, keyed on "World4Bought" and world4price.
            if(PlayerPrefs.HasKey("World4Bought"))
            {

                UseButton.gameObject.SetActive(true);
                BuyButton.SetActive(false);
                BuyButtonOverlay.SetActive(false);

                if(worldsInUse == 4)
                {
                    UseButtonOverlay.SetActive(true);
                }
                else
                {
                    UseButtonOverlay.SetActive(false);
                }

            }
            else
            {

                UseButton.gameObject.SetActive(false);
                BuyButton.SetActive(true);
                UseButtonOverlay.SetActive(false);
                WorldPriceText.text = "" + world4price;
                // A price of 0 hides the overlay for any non-negative balance.
                if(credits < world4price)
                {
                    BuyButtonOverlay.SetActive(true);
                }
                else
                {
                    BuyButtonOverlay.SetActive(false);
                }

            }

         }

    }

}
