using UnityEngine;
using System.Collections;

public class DemoCarMechanics : MonoBehaviour 
{
	public WheelCollider WheelRL; 
	public WheelCollider WheelRR;
	public WheelCollider WheelFL; 
	public WheelCollider WheelFR; 
	public ParticleSystem PlayerCarExplosion;
	public ParticleSystem TrafficCarExplosion;
	public float MaxTorque = 50f;
	public float MaxTurnMobile = 3f;
	public float MaxTurnEditor = 5f;
	public float MaxBrakeTorque;
	public float MaxSpeed;
	public float CurrentSpeed;
	public float DecelerationSpeed;
	public bool IsPlayerAlive = true;
	public Vector3 CenterOfMass;
	private float distanceTravelled = 0;
	public float ChasisCollisionMass;
	public bool IsTurboSpeedOn = false;
	public bool IsBrakeApplied = false;
	public bool CanAllowCollisions = true;
	public bool IsScoreMultiplierEnabled = false;
	private Vector3 lastPosition;

	private PlayerController _playerController;
	private AudioController _audioController;

	public GUITexture TurnLeft;
	public GUITexture TurnRight;

	void Awake ()
	{
		_playerController = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();
		_audioController = GameObject.FindGameObjectWithTag("AudioController").GetComponent<AudioController>();
	}

	void Start ()
	{
		lastPosition = transform.position;
		rigidbody.centerOfMass = CenterOfMass;
	}

	void Update ()
	{
		// Clears any roll every frame so the car cannot tip sideways.
		if(transform.localEulerAngles.z != 0f)
		{
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,0);
		}

		// A Stationary touch on a button steers, and an Ended touch on it straightens. Moved
		// touches leave the steering unchanged.
		if (IsPlayerAlive && Input.touchCount > 0) 
		{
			for (int i = 0; i < Input.touchCount; ++i) 
			{
				Touch touch = Input.GetTouch(i);

				if (touch.phase == TouchPhase.Stationary && TurnRight.HitTest(touch.position))
				{
					WheelFL.steerAngle = MaxTurnMobile;
					WheelFR.steerAngle = MaxTurnMobile;
				}
				else if(touch.phase == TouchPhase.Ended && TurnRight.HitTest(touch.position))
				{
					WheelFL.steerAngle = 0;
					WheelFR.steerAngle = 0;
				}

				if (touch.phase == TouchPhase.Stationary && TurnLeft.HitTest(touch.position))
				{
					WheelFL.steerAngle = -MaxTurnMobile;
					WheelFR.steerAngle = -MaxTurnMobile;
				}
				else if(touch.phase == TouchPhase.Ended && TurnLeft.HitTest(touch.position))
				{
					WheelFL.steerAngle = 0;
					WheelFR.steerAngle = 0;
				}
			}
		}

		CalculateScore();
	}

	public void CalculateScore()
	{
		// The multiplier doubles the distance added while it is on.
		if(IsScoreMultiplierEnabled)
		{
			distanceTravelled += (2* Vector3.Distance(transform.position, lastPosition));
		}
		else
		{
			distanceTravelled += Vector3.Distance(transform.position, lastPosition);
		}
		lastPosition = transform.position;
		// The score is truncated to an int.
		_playerController.ScoreChanged((int)distanceTravelled);
	}

	void FixedUpdate()
	{
		// Move is skipped while Brake runs, because it would clear the brake torque.
		if(IsPlayerAlive && !IsBrakeApplied)
		{
			Move();
		}
	}

	/// <summary>
	/// This function is called from FixedUpdate and it check the current speed and if it is less than max speed
	/// it aplies motor torque to wheels, otherwise it applies deceleration brake torque
	/// </summary>
	public void Move()
	{
				// For example, rpm 100 with radius 0.5 gives 18.86.
				CurrentSpeed = 2*(22f/7)*(WheelRR.rpm)*(WheelRL.radius)*60f/1000f;//Calculating speed in km
		
				if (CurrentSpeed < MaxSpeed)
				{
					WheelRL.motorTorque = MaxTorque;
					WheelRR.motorTorque = MaxTorque;
					WheelRL.brakeTorque = 0;
					WheelRR.brakeTorque = 0;
				}
				else
				{
					WheelRR.motorTorque = 0;
					WheelRL.motorTorque = 0;
					WheelRR.brakeTorque = DecelerationSpeed;
					WheelRL.brakeTorque = DecelerationSpeed;
				}
	}

	/// <summary>
	/// This finction create explosion effect and plays car explosion audio
	/// </summary>
	/// <param name="con">Con.</param>
	/// <param name="Explosion">Explosion.</param>
	public void CreateExplosion(ContactPoint con, ParticleSystem Explosion)
	{
		// Turns the effect so its up axis follows the contact normal.
		Quaternion normalRotation = Quaternion.FromToRotation(Vector3.up, con.normal);
		Instantiate(Explosion, new Vector3(con.point.x,con.point.y,con.point.z), normalRotation);
		_audioController.PlaySound("CarExplosion");
	}
	public void CreateExplosion(Vector3 pos, ParticleSystem Explosion)
	{
		Instantiate(Explosion, pos, Quaternion.identity);
		_audioController.PlaySound("CarExplosion");
	}


	/// <summary>
	/// This function is to Unparent 1st level children of player and also adds collider and rigidbody to parts of player car.
	/// </summary>
	public void UnparentPlayerChilds()
	{
		// GetComponentsInChildren also returns this object's own transform, and all descendants,
		// not only direct children.
		Transform[] allChildren = GetComponentsInChildren<Transform>();
		foreach (Transform child in allChildren)
		{
			if(child.gameObject.tag == "CameraEffectPosition")
			{
				child.parent = null;
				continue;
			}
			if(child.collider == null)
			{
				// ExplosionLocation and anything under Chasis get no collider and are skipped
				// entirely.
				if(child.name == "ExplosionLocation" || (child.parent.gameObject.tag == "Chasis"))
				{
					continue;
				}
				child.gameObject.AddComponent<BoxCollider>();
			}
			if(child.gameObject.rigidbody == null)
			{
				if(child.parent.gameObject.tag == "Chasis")
				{
					continue;
				}
				if(child.gameObject.name == "Wheel Transforms")
				{
					child.parent = null;
					continue;
				}
				// Wheel colliders are destroyed instead of being given a Rigidbody.
				if(!child.GetComponent<WheelCollider>())
				{
					child.gameObject.AddComponent<Rigidbody>();
				}
				else
				{
					Destroy(child.gameObject);
				}
			}
			// The detached chassis takes ChasisCollisionMass and becomes the camera target.
			if(child.tag == "Chasis")
			{
				child.parent = null;
				child.rigidbody.mass = ChasisCollisionMass;
				Camera.main.GetComponent<SmoothFollowCSharp>().target = child.gameObject.transform;
			}
		}
	}

	void OnCollisionEnter(Collision otherCollider)
	{
		// While false, every collision is ignored.
		if(!CanAllowCollisions)
		{
			return;
		}
		if(otherCollider.gameObject.tag == "Traffic")
		{
			GameObject trafficCar = otherCollider.gameObject;

			// A negative z on the first contact normal kills the player unless turbo is on. Other
			// contacts only matter during turbo.
			if(otherCollider.contacts[0].normal.z < 0)
			{
				_audioController.PlaySound("FarExplosion");
				if(!IsTurboSpeedOn)
				{
					CreateExplosion(otherCollider.contacts[0],PlayerCarExplosion);
					IsPlayerAlive = false;
					UnparentPlayerChilds();
					StartCoroutine(ShowTrafficExplosion(trafficCar.transform));
					_playerController.CollisionOccured(trafficCar.name,trafficCar);
				}
				else
				{
					CreateExplosion(otherCollider.transform.position, TrafficCarExplosion);
					Destroy(otherCollider.gameObject);
					// Only this branch reports a smash; side hits during turbo destroy the car
					// without reporting it.
					_playerController.TrafficCarSmashed();
				}
			}
			else
			{
				if(IsTurboSpeedOn)
				{
					CreateExplosion(otherCollider.transform.position, TrafficCarExplosion);
					Destroy(otherCollider.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// This coroutine is used to Show two explosions of player car and destroy the traffic car
	/// </summary>
	/// <param name="trafficCar">Traffic car.</param>
	IEnumerator ShowTrafficExplosion(Transform trafficCar)
	{
		// Removing TrafficCars stops its behaviour. The checks after each wait handle the car
		// being destroyed in the meantime.
		Destroy (trafficCar.GetComponent<TrafficCars>());
		Camera.main.GetComponent<SmoothFollowCSharp> ().IsDestroyed = true;
		yield return new WaitForSeconds(1f);
		if(trafficCar)
		{
			CreateExplosion(trafficCar.position,PlayerCarExplosion);
		}
		yield return new WaitForSeconds(0.5f);
		if(trafficCar)
		{
			CreateExplosion(trafficCar.position,PlayerCarExplosion);
			// Needs a Chasis-tagged object with an ExplosionLocation child.
			CreateExplosion(GameObject.FindGameObjectWithTag("Chasis").transform.FindChild("ExplosionLocation").transform.position,PlayerCarExplosion);
			Destroy (trafficCar.gameObject);
		}
	}

	/// <summary>
	/// This coroutine is used to apply hard brake to stop a 1/10 of second to player objecy
	/// This is used for power up functionality
	/// </summary>
	public IEnumerator Brake()
	{
		// IsBrakeApplied blocks Move for 0.1 seconds. The force is along world -z.
		IsBrakeApplied = true;
		WheelRL.brakeTorque = MaxBrakeTorque;
		WheelRR.brakeTorque = MaxBrakeTorque;
		WheelRL.motorTorque = 0;
		WheelRR.motorTorque = 0;
		rigidbody.AddForce (-Vector3.forward*1000);
		yield return new WaitForSeconds (0.1f);
		IsBrakeApplied =  false;
	}
	
	/// <summary>
	/// This coroutine disables the speed of player after power up wears off
	/// </summary>
	public IEnumerator DeactivateSpeedBooster()
	{
		// After 5 seconds turbo ends and speed limits are set. After 2 more seconds the
		// constraints are replaced outright by FreezeRotationZ alone.
		yield return new WaitForSeconds (5);
		IsTurboSpeedOn = false;
		MaxSpeed = 150;
		MaxTorque = 100;
		yield return new WaitForSeconds (2);
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ;
		MaxTurnMobile = 5;
	}
}
