/*
 * Drives the car through its rear wheel colliders and handles crashes with traffic. FixedUpdate
 * calls Move each physics step, which gives full motor torque until the measured speed passes
 * MaxSpeed and then brakes instead. A hit on a traffic car's BackCollider destroys that car when
 * turbo is on or the car is tilted. Any other back hit blows up this car, breaks it into loose
 * physics parts that the camera follows, and reports it to PlayerController.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovement : MonoBehaviour {

	#region References
	public WheelCollider WheelRR, WheelRL;
	private PlayerController _playerController;
	private ParticleSystemEmitter _particleSystem;
	#endregion


	#region Variables
	
	public Vector3 CenterOfMass;
	
	public float MaxTorque;
	public float CurrentSpeed;
	public float MaxSpeed;
	public float DecelerationSpeed = 0;
	public float Speed;
	public float SpeedDamping;
	
	public float maxSpeed;
	public bool CanStopVehicle;
	
	public ParticleSystem PlayerCarExplosion;
	public ParticleSystem TrafficCarExplosion;
	
	
	public bool IsTurboSpeedOn;
	#endregion


		

	void Awake () {
		_playerController = GameObject.FindGameObjectWithTag ("PlayerController").GetComponent<PlayerController> ();
		rigidbody.centerOfMass = CenterOfMass;
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		

	}

	void FixedUpdate(){
		Move ();
	}
	public float TurboTimer;
	public PhysicMaterial childMaterial;
	void OnCollisionEnter(Collision otherCollider){
		if (otherCollider.gameObject.tag == "Traffic") {
			
			GameObject go;
			switch (otherCollider.gameObject.name) {
			
			
			case "RightCollider":
				return;
			
			case "LeftCollider":
				return;
				
				case "BackCollider":
				// The car that was hit is the root of the hit collider's hierarchy.
				go = otherCollider.transform.parent.root.gameObject;
				
		
					// localEulerAngles.z lies in 0..360, so any roll at all of the traffic car
					// passes this test.
					if(IsTurboSpeedOn || go.transform.localEulerAngles.z>0){
						CreateExplosion(otherCollider.contacts[0],TrafficCarExplosion);
						Destroy(go);	
						return;
					}

							
				break;

					default:return;
			}

			// Reached only for a back hit with turbo off and no tilt: this car explodes, is
			// knocked back and falls apart.
			CreateExplosion(otherCollider.contacts[0],PlayerCarExplosion);
			rigidbody.AddExplosionForce(600,transform.position,5,3);
			UnparentPlayerChilds();
			// Destroy is deferred to the end of the frame, so go can still be passed to
			// CollisionOccured below.
			Destroy(go);
			_playerController.CollisionOccured(go.name,go);
		}
	}
	
	public void CreateExplosion(ContactPoint con,ParticleSystem Explosion){
		// Turns the effect so that its up axis points along the contact normal.
		var contactRotation = Quaternion.FromToRotation(Vector3.up,con.normal);
		Instantiate(Explosion,new Vector3(con.point.x,con.point.y,con.point.z),contactRotation);
	}
	
	
	public void CreateExplosion(Vector3 pos,ParticleSystem Explosion){

		Instantiate(Explosion,pos,Quaternion.identity);
	}



	public void UnparentPlayerChilds(){
		// GetComponentsInChildren includes this transform itself, so the root also gets a collider
		// and rigidbody if it lacks them.
		Transform[] childs = transform.GetComponentsInChildren<Transform> ();
		foreach (Transform child in childs) {
			if(child.collider==null){
				child.gameObject.AddComponent<BoxCollider>();	
			}
			if(child.gameObject.rigidbody==null){
				child.gameObject.AddComponent<Rigidbody>();
			}
			if(child.tag=="Chasis"){
				// Integer Random.Range excludes the max, so the mass is 500 to 999.
				child.rigidbody.mass = Random.Range(500,1000);
				Camera.main.GetComponent<SmoothFollowCSharp>().target = child.gameObject.transform;
			}
		}
	}




	/// <summary>
	/// Run as a coroutine: after 5 seconds turbo ends and Speed is set back to maxSpeed.
	/// </summary>
	public IEnumerator DeactivateSpeedBooster(){

		yield return new WaitForSeconds (5f);
		IsTurboSpeedOn = false;
		Speed = maxSpeed; 
	}



	#region Car Speed Calculation
	
	public void Move () {
		
	
		// Example: radius 0.5 at 500 rpm gives 6*0.5*500*60/1000 = 90, which is then rounded.
		CurrentSpeed = 6*WheelRL.radius*WheelRL.rpm*60/1000;
		CurrentSpeed = Mathf.Round (CurrentSpeed);
		
		// At or below MaxSpeed both rear wheels get full torque and no brake. Above it, torque
		// drops to 0 and DecelerationSpeed is applied as brake torque, so speed settles around
		// MaxSpeed.
		if(CurrentSpeed<=MaxSpeed){

			
			WheelRR.motorTorque = MaxTorque;
			WheelRL.motorTorque = MaxTorque;

			WheelRR.brakeTorque = 0;
			WheelRL.brakeTorque = 0;


		}
		
		else{
			
			WheelRR.motorTorque = 0;
			WheelRL.motorTorque = 0;
			
			WheelRR.brakeTorque = DecelerationSpeed;
			WheelRL.brakeTorque = DecelerationSpeed;

		}
	}
	#endregion
}
