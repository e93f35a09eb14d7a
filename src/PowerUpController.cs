/*
 * Relays power-up events to GameController. PowerUpTaken passes on the picked object's tag, and
 * each Initiate method triggers the matching GameController action.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour {

	#region References
	private GameController _gameController;
	#endregion


	
	
	// Use this for initialization
	
	void Awake(){
		// Needs an object tagged GameController at Awake; every relay below uses this reference.
		_gameController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// name is the tag of the pickup object, as PowerUp sends it on contact.
	/// </summary>
	public void PowerUpTaken(string name){

		_gameController.PowerUpPicked (name);

		
	}

	public void InitiateSpeedBoostRequest(){

		_gameController.SpeedBoosterInitiated ();
		
	}

	public void InitiateBombRequest(){
		_gameController.BombInitiated ();
		Debug.Log ("Game Controller  Got the Bomb Request");
		
	}

	public void InitiatePhoenixRequest(){
		_gameController.PhoenixInitiated ();
		
	}

	public void InitiateRocketRequest(){
		_gameController.RocketInitiated ();
		
	}
}
