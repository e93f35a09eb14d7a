/*
 * Keeps a wheel mesh in step with its WheelCollider's spin, steer angle and ground contact.
 */
using UnityEngine;

public class DemoWheelRotation : MonoBehaviour 
{
	public WheelCollider Wheel;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		if (Wheel != null) 
		{
			// For example, 120 rpm over a 0.02 s frame gives 120/60*360*0.02 = 14.4 degrees.
			transform.Rotate (Wheel.rpm / 60 * 360 * Time.deltaTime, 0, 0);
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, Wheel.steerAngle - transform.localEulerAngles.z, transform.localEulerAngles.z);
			RaycastHit hit;
			Vector3 wheelPos;
			// When no ground is within reach, the wheel hangs at full suspension drop.
			if (Physics.Raycast(Wheel.transform.position, -Wheel.transform.up, out hit, Wheel.radius + Wheel.suspensionDistance))
			{
				wheelPos = hit.point + Wheel.transform.up * Wheel.radius;
			}
			else
			{
				wheelPos = Wheel.transform.position - Wheel.transform.up * Wheel.suspensionDistance;
			}
		
			transform.position = wheelPos;
		}
	}
}
