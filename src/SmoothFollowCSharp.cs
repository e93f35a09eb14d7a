using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : MonoBehaviour {
	
	// The target we are following
	 public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	public bool IsDestroyed=false;

	private bool HasChanged;
	public int RandomEffectPosition;
	void Awake(){
		

	}
	
	// Use this for initialization
	void Start() {

		// The int overload excludes 2, so only 0 or 1 is chosen and the cases for 2 and 3 are
		// never picked.
		RandomEffectPosition = Random.Range (0, 2);

		
	}
	
	// Update is called once per frame
	void LateUpdate() {
		// Early out if we don't have a target
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis


		
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		// The wreck view ignores the damped rotation: with distance 10, case 0 sits 20 to the side
		// and 20 behind the target.
		if (IsDestroyed) {
			
			switch(RandomEffectPosition){
				
			case 0:
				
				transform.position = new Vector3(target.position.x+distance*2,target.position.y,target.position.z-distance*2);
				break;
				
				
			case 1:
				
				transform.position = new Vector3(target.position.x-distance*2,target.position.y,target.position.z-distance*2);
				
				break;
			case 2:
				transform.position = new Vector3(target.position.x-distance*2,target.position.y,target.position.z+distance*4);
				
				break;
				
			case 3:
				transform.position = new Vector3(target.position.x+distance*2,target.position.y,target.position.z+distance*4);

				break;
						
			}
			

			
			
		} else {
			// Normal view: placed distance behind the target along the damped heading.
			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;

			
			
		}
		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
	}
}
