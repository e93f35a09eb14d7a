/*
 * A pickup that, when the player's collider enters its trigger, reports its own tag to
 * PowerUpController and destroys itself.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

	#region References
	private GameObject _player;
	private PowerUpController _powerUpController;
	#endregion


	

	void Awake(){
		_powerUpController = GameObject.FindGameObjectWithTag ("PowerUpController").GetComponent<PowerUpController> ();
	}
	
	
	
	// Use this for initialization
	void Start () {
		_player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		// Compares the collider's own GameObject, so a collider on a child of the player does not
		// count.
		if (other.collider.gameObject == _player) {
			_powerUpController.PowerUpTaken(gameObject.tag);
			Destroy(gameObject);
			
		}
	}
}
