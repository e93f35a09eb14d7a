/*
 * Drives an AI car that steers around objects not tagged Road. Each Update, Sensors casts up to
 * seven rays, counts non-Road hits in flag and sums a signed steering weight that it passes to
 * AvoidSteer. AvoidBackingOff then moves the car up to the last path tile if the player is over 10
 * units ahead. FixedUpdate calls Move only while the latest flag is zero, so Move's speed control
 * and steering recentring never overwrite an avoidance turn. The rear wheels carry torque and
 * brakes, and the front wheels only steer.
 */
using UnityEngine;

public class AICarMechanics : MonoBehaviour
{
	public WheelCollider WheelRL; 
	public WheelCollider WheelRR;
	public WheelCollider WheelFL; 
	public WheelCollider WheelFR; 
	public float MaxSpeed;
	public float MaxTorque = 50f;
	public float MaxSteer;
	public float CurrentSpeed;
	public float Sensorlength = 10f;
	public float SideWaySensorLength = 10f;
	public float AngledSensorLength = 10f;
	public float FrontSensorStartPoint = 5f;
	public float FrontSensorSideDist = 5f;
	public float AvoidSpeed = 10f;
	public float FrontSensorAngle = 30f;
	public float DecelerationSpeed;
	public Vector3 CenterOfMass;
	/// <summary>
	/// Counts non-Road ray hits from the most recent Sensors pass; Sensors resets it at its start
	/// and FixedUpdate reads it.
	/// </summary>
	int flag =0;

	void Start ()
	{
		rigidbody.centerOfMass = CenterOfMass;
	}

	void Update()
	{
		Sensors();
		AvoidBackingOff();

		// localEulerAngles.y lies in 0 to 360, so a turn to the left reads as about 350; only a turn
		// past 100 degrees either way snaps the car back to facing straight ahead.
		if (gameObject.transform.localEulerAngles.y >= 100f && gameObject.transform.localEulerAngles.y <= 260f)
		{
			gameObject.transform.localEulerAngles = new Vector3(0f,0f,0f);
		}
	}

	public void AvoidBackingOff ()
	{
		// Example: the player is at z 120 and the car at z 105; 120 > 115, so the car jumps to the
		// last tile's z with x and y unchanged.
		if(GameObject.FindGameObjectWithTag("Player").transform.position.z > (transform.position.z + 10f))
		{
			transform.position = new Vector3(transform.position.x,transform.position.y
                                            , GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().LastTile.transform.position.z);
		}
	}

	void FixedUpdate()
	{
		if(flag == 0)
		{
			Move();
		}
	}

	public void Move()
	{
		// For example, rpm 100 with radius 0.5 gives 2*(22/7)*100*0.5*60/1000 = 18.86.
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

		WheelFL.steerAngle = 0;
		WheelFR.steerAngle = 0;
	}

	private void Sensors ()
	{
		flag = 0;
		float Sensitivity = 0;
		Vector3 startpos;
		RaycastHit hit;

		Vector3 FrontRightAngle = Quaternion.AngleAxis (FrontSensorAngle, transform.up) * transform.forward;
		Vector3 FrontLeftAngle = Quaternion.AngleAxis (-FrontSensorAngle, transform.up) * transform.forward;
		
		//Normal Straight Sensor
		startpos = transform.position;
		startpos += transform.forward * FrontSensorStartPoint;
		// The centre ray only brakes and adds no steering weight. A miss clears the brakes, and a
		// Road hit leaves them as they were.
		if (Physics.Raycast (startpos, transform.forward, out hit, Sensorlength))
		{
			if (hit.transform.tag != "Road")
			{
				flag ++;
				WheelRL.brakeTorque = DecelerationSpeed;
				WheelRR.brakeTorque = DecelerationSpeed;
				Debug.DrawLine (startpos, hit.point, Color.red);
			}
		}
		else
		{
			WheelRL.brakeTorque = 0;
			WheelRR.brakeTorque = 0;
		}


		//Front Left Sensor
		startpos = transform.position;
		startpos += transform.forward * FrontSensorStartPoint;
		startpos -= transform.right * FrontSensorSideDist;
		// An offset straight hit weighs 1, and the angled ray is cast only when that ray misses,
		// weighing 0.5. Left hits add, so positive weights steer right.
		if (Physics.Raycast (startpos, transform.forward, out hit, Sensorlength))
		{
			if (hit.transform.tag != "Road")
			{
				flag ++;
				Sensitivity += 1;
				Debug.DrawLine (startpos, hit.point, Color.white);
			}
		}

		else if (Physics.Raycast (startpos, FrontLeftAngle, out hit, AngledSensorLength))
		{
			if (hit.transform.tag != "Road")
			{
				Sensitivity += 0.5f;
				flag ++;
				Debug.DrawLine (startpos, hit.point, Color.white);
			}
		}

		//Front Right Sensor
		startpos = transform.position;
		startpos += transform.forward * FrontSensorStartPoint;
		startpos += transform.right * FrontSensorSideDist;
		if (Physics.Raycast (startpos, transform.forward, out hit, Sensorlength))
		{
			if (hit.transform.tag != "Road")
			{
				flag ++;
				Sensitivity -= 1;
				Debug.DrawLine (startpos, hit.point, Color.white);
			}
		}

		else if (Physics.Raycast (startpos, FrontRightAngle, out hit, AngledSensorLength))
		{
			if (hit.transform.tag != "Road")
			{
				Sensitivity -= 0.5f;
				flag ++;
				Debug.DrawLine (startpos, hit.point, Color.white);
			}
		}


		//Side Right Sensor
		if (Physics.Raycast (transform.position, transform.right, out hit, SideWaySensorLength))
		{
			if (hit.transform.tag != "Road")
			{
				flag ++;
				Sensitivity -= 0.5f;
				Debug.DrawLine (transform.position, hit.point, Color.white);
			}
		}
		
		//Side Left Sensor
		if (Physics.Raycast (transform.position, -transform.right, out hit, SideWaySensorLength))
		{
			if (hit.transform.tag != "Road")
			{
				flag ++;
				Sensitivity += 0.5f;
				Debug.DrawLine (transform.position, hit.point, Color.white);
			}
		}

		// startpos still holds the front right point. For example, if both offset rays hit, +1 - 1
		// = 0, so the right ray is cast again and the sign of the hit normal's world x forces a
		// full ±1.
		if (Sensitivity == 0)
		{
			if (Physics.Raycast (startpos, transform.forward, out hit, Sensorlength))
			{
				if (hit.transform.tag != "Road")
				{
					if (hit.normal.x < 0)
					{
						Sensitivity = 1f;
					}
					else
					{
						Sensitivity = -1f;
					}
					Debug.DrawLine (startpos, hit.point, Color.white);
				}
			}

		}

		
		if(flag != 0)
		{
			AvoidSteer(Sensitivity);
		}

	}

	private void AvoidSteer(float senstivity)
	{
		// With the default AvoidSpeed of 10, a Sensitivity of 1.5 gives 15 degrees.
		WheelFL.steerAngle = AvoidSpeed * senstivity;
	    WheelFR.steerAngle = AvoidSpeed * senstivity;
	}

}
