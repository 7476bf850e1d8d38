/*
 * Every frame, shows either the use button or the buy button for the character picked by the
 * CharacterBrowse preference, and sets the two overlays and the price label from saved prefs.
 * Character 1 always gets the use button. Characters 2 to 4 get it only once their
 * CharacterNBought key exists; otherwise they get the buy button and their price. The use overlay
 * is on when the browsed character matches CharacterInUse, and the buy overlay is on when the
 * price exceeds the GRCredits balance. Browse values other than 1 to 4 leave all four objects as
 * they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterMenuButtonToggler : MonoBehaviour {


	public GameObject BuyButton;
	public GameObject UseButton;
	public GameObject UseButtonOverlay;
	public GameObject BuyButtonOverlay;

	public Text CharacterPriceText;


	/// <summary>
	/// Prices set in the Inspector. They feed only the label and the affordability test; nothing
	/// here spends credits.
	/// </summary>
	public int character2price;
	public int character3price;
	public int character4price;

	void Start () {
	}
	
	void Update ()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key. So with no CharacterInUse saved no use
		// overlay shows, and with no GRCredits every positive price counts as unaffordable.
		int whichCharacterIsInUse = PlayerPrefs.GetInt ("CharacterInUse");
		int credits = PlayerPrefs.GetInt ("GRCredits");

		if(PlayerPrefs.GetInt ("CharacterBrowse") == 1)
		{
			UseButton.gameObject.SetActive(true);
			BuyButton.gameObject.SetActive(false);
			BuyButtonOverlay.gameObject.SetActive(false);
			
			if(whichCharacterIsInUse == 1)
			{
				UseButtonOverlay.gameObject.SetActive(true);
			}
			
			else
			{
				UseButtonOverlay.gameObject.SetActive(false);
			}
		} 

		else if(PlayerPrefs.GetInt ("CharacterBrowse") == 2)
		{
			// Only the key's presence is tested, so any stored value, even 0, counts as bought.
			if (PlayerPrefs.HasKey ("Character2Bought")) 
			{
				UseButton.gameObject.SetActive (true);
				BuyButton.gameObject.SetActive (false);
				BuyButtonOverlay.gameObject.SetActive (false);

				if (whichCharacterIsInUse == 2) {
					UseButtonOverlay.gameObject.SetActive (true);
				} 

				else {
					UseButtonOverlay.gameObject.SetActive (false);
				}
			} 
			
			else 
			{
				UseButton.gameObject.SetActive (false);
				BuyButton.gameObject.SetActive (true);
				UseButtonOverlay.gameObject.SetActive (false);
				CharacterPriceText.text = "" + character2price;

				// The test is strictly less than: with 300 credits and a price of 300 the overlay
				// stays off, and with 299 it turns on.
				if (credits < character2price) 
				{
					BuyButtonOverlay.gameObject.SetActive (true);
				} 

				else 
				{
					BuyButtonOverlay.gameObject.SetActive (false);
				}
			}
		}
		
		else if(PlayerPrefs.GetInt ("CharacterBrowse") == 3)
		{
			if (PlayerPrefs.HasKey ("Character3Bought")) 
			{
				UseButton.gameObject.SetActive (true);
				BuyButton.gameObject.SetActive (false);
				BuyButtonOverlay.gameObject.SetActive (false);

				if (whichCharacterIsInUse == 3) 
				{
					UseButtonOverlay.gameObject.SetActive (true);
				} 

				else 
				{
					UseButtonOverlay.gameObject.SetActive (false);
				}
			} 
			
			else 
			{
				UseButton.gameObject.SetActive (false);
				BuyButton.gameObject.SetActive (true);
				UseButtonOverlay.gameObject.SetActive (false);
				CharacterPriceText.text = "" + character3price;

				if (credits < character3price) 
				{
					BuyButtonOverlay.gameObject.SetActive (true);
				} 
				
				else 
				{
					BuyButtonOverlay.gameObject.SetActive (false);
				}
			}
		}
		
		else if(PlayerPrefs.GetInt ("CharacterBrowse") == 4)
		{
			if (PlayerPrefs.HasKey ("Character4Bought")) 
			{
				UseButton.gameObject.SetActive(true);
				BuyButton.gameObject.SetActive(false);
				BuyButtonOverlay.gameObject.SetActive(false);

				if (whichCharacterIsInUse == 4) 
				{
					UseButtonOverlay.gameObject.SetActive (true);
				} 

				else 
				{
					UseButtonOverlay.gameObject.SetActive (false);
				}
			} 
			
			else 
			{
				UseButton.gameObject.SetActive (false);
				BuyButton.gameObject.SetActive (true);
				UseButtonOverlay.gameObject.SetActive (false);
				CharacterPriceText.text = "" + character4price;

				if (credits < character4price) 
				{
					BuyButtonOverlay.gameObject.SetActive (true);
				} 

				else 
				{
					BuyButtonOverlay.gameObject.SetActive (false);
				}
			}
		}
	}
}
