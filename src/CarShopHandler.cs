/*
 * Shows the saved Coins count once at start; a missing key reads as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarShopHandler : MonoBehaviour 
{
	public Text CoinsText;
	void Start () 
	{
		CoinsText.text = PlayerPrefs.GetInt("Coins").ToString ();
	}
	
	
	void Update () 
	{
		
	}
}
