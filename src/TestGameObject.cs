/*
 * Sets the front wheels to MaxSteer while this object is held down and ButtonName is Right, and
 * zeroes them otherwise. The pointer events only flip a pressed flag, which Update reads each
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class TestGameObject : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler{

	public WheelCollider FR,FL;
	public float TurnSpeed = 0f,MaxSteer = 0f; 
	public float TurnValue = 0f;
	public string ButtonName;
	private bool _isPressed;
	private GameObject Player,_playerController;
	private bool _isAnimationPlayed;

	void Awake(){
		Player = GameObject.FindGameObjectWithTag ("Player");
		_playerController = GameObject.FindGameObjectWithTag ("PlayerController");
		FR = GameObject.FindGameObjectWithTag ("FrontRight").GetComponent<WheelCollider> ();
		FL = GameObject.FindGameObjectWithTag ("FrontLeft").GetComponent<WheelCollider> ();
	}


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (_isPressed) {

			// While pressed, any ButtonName other than Right leaves the wheel angles as they were.
			switch(ButtonName){



			case "Right":
				Debug.Log("Getting Right LongPress");
				FL.steerAngle = MaxSteer;
				FR.steerAngle = MaxSteer;
				break;
				

			}
								
		} else {
			
			// Runs every frame while not pressed, so the wheels are held at 0 between presses.
			TurnValue = 0;
			FL.steerAngle = 0;
			FR.steerAngle = 0;
			}
	
	
	}
	
	public void OnPointerDown (PointerEventData eventData){
		
		_isPressed = true;
	}
	
	public void OnPointerUp (PointerEventData eventData){
		_isPressed = false;
	}
	

}
