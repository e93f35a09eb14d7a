/*
 * Handlers that log each power-up request and forward it to PowerUpController, which passes it on
 * to GameController.
 */
using UnityEngine;

public class PowerUpClicksHandler : MonoBehaviour {
	#region References
	
	private PowerUpController _powerUpController;
	
	#endregion
	
	void Awake(){
		// Looked up once in Awake; every handler below uses this reference without a null check.
		_powerUpController = GameObject.FindGameObjectWithTag ("PowerUpController").GetComponent<PowerUpController> ();
	}
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void SpeedBooster(){
		_powerUpController.InitiateSpeedBoostRequest ();
		Debug.Log("Got the Speed request");
	}
	
	public void Bomb(){
		_powerUpController.InitiateBombRequest ();
		Debug.Log("Got the bomb request");
	}
	
	public void RocketLauncher(){
		_powerUpController.InitiateRocketRequest ();
		Debug.Log("Got the Rocket request");
	}
	
	public void Phoenix(){
		_powerUpController.InitiatePhoenixRequest ();
		Debug.Log("Got the Phoenix request");
	}
	
	
	
	
	
}
