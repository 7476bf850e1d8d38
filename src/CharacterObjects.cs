using UnityEngine;

/// <summary>
/// Holds scene references so the jetpack and shadow can be switched on from the menus.
/// </summary>
public class CharacterObjects : MonoBehaviour 
{
	/*
	 * This class is used to activated the Player Jet packs and shadows through
	 * references on the inspector. This is to activate them without going down to 
	 * action game state. Useful for Main menu and pre Action menu.
	 */


	public GameObject PlayerJetPack;
	public GameObject PlayerShadow;
}
