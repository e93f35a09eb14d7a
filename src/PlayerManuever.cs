/*
 * Steers the front wheels from the Horizontal axis each frame, and lets on-screen LeftSteer and
 * RightSteer presses override that with a fixed angle. Pointer-down sets a flag for the pressed
 * button. Update applies the flags after the axis value. Pointer-up clears the flag and zeroes
 * both wheels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerManuever : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private bool _isPressed;
	public WheelCollider WheelFL, WheelFR;
	public float MaxSteer = 0f, TurnSpeed = 0f; 
	public float TurnValue = 0f;
	public string ButtonName;
	public bool _isLeftPressed, _isRightPressed;
	
	void Awake () {
		// Both wheels are found by tag. If no object has the tag, GetComponent is called on null
		// and Awake throws.
		WheelFL = GameObject.FindGameObjectWithTag ("FrontLeft").GetComponent<WheelCollider> ();
		WheelFR = GameObject.FindGameObjectWithTag ("FrontRight").GetComponent<WheelCollider> ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The axis value, in -1..1, times 4 gives the steer angle in degrees; for example, 0.5
		// steers 2 degrees.
		WheelFL.steerAngle = Input.GetAxis ("Horizontal") *4;
		WheelFR.steerAngle = Input.GetAxis ("Horizontal") * 4;



		if (_isRightPressed) {

			WheelFL.steerAngle = 4;
			WheelFR.steerAngle = 4;
	}



		// Left is checked last, so with both buttons held the wheels end at -4.
		if (_isLeftPressed) {
			WheelFL.steerAngle = -4;
			WheelFR.steerAngle = -4;
			}

	}
	

	public void OnPointerDown (PointerEventData eventData)
	{



		GameObject clickedGameObject = eventData.pointerCurrentRaycast.gameObject;
		// Only hits named LeftSteer or RightSteer set a flag; any other object is ignored.
		switch (clickedGameObject.name)
		{
		case "LeftSteer":
			Debug.Log("Called When Left is pressed");
			_isLeftPressed=true;
			break;
		case "RightSteer":
			Debug.Log("Called When Right is pressed");
			_isRightPressed=true;
			break;
		
			
		}
	
		
	}
	
	/// <summary>
	/// Release is matched against the object pressed at pointer-down, so sliding off a button
	/// before letting go still clears its flag.
	/// </summary>
	public void OnPointerUp (PointerEventData eventData){
		
		GameObject clickedGameObject = eventData.pointerPressRaycast.gameObject;
		switch (clickedGameObject.name)
		{
		case "LeftSteer":
			
			Debug.Log("Called When Left Took Off");
			_isLeftPressed=false;
			TurnValue = 0;
			WheelFL.steerAngle = 0;
			WheelFR.steerAngle = 0;
			break;
		
		case "RightSteer":
			Debug.Log("Called When Right Took Off");
			_isRightPressed=false;
			TurnValue = 0;
			WheelFL.steerAngle = 0;
			WheelFR.steerAngle = 0;
			break;
			
			
		}
		
		
	}









}
