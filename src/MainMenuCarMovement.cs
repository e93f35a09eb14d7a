/*
 * Drives a menu display car by applying rear-wheel motor torque until a speed estimate reaches
 * MaxSpeed, then braking. Each frame it also resets the car's local rotation so it stays upright
 * and pointing straight.
 */
using UnityEngine;

public class MainMenuCarMovement : MonoBehaviour
{

    public WheelCollider WheelRL;
    public WheelCollider WheelRR;
    public WheelCollider WheelFL;
    public WheelCollider WheelFR;
    public float MaxTorque = 50f;
    public float MaxSpeed;
    public float CurrentSpeed;
    public float DecelerationSpeed;
    public Vector3 CenterOfMass;


    void Start()
    {
        
    }

    void Update()
    {
        // Setting the Euler angles to zero every frame cancels any tilt or drift the wheel physics
        // introduces.
        transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    void FixedUpdate()
    {
        Move();
    }

    public void Move()
    {
        // Only the rear-right rpm is used. For example, 100 rpm with a 0.5 radius gives
        // 6*100*0.5*60/1000 = 18.
        CurrentSpeed =  6 * WheelRR.rpm * WheelRL.radius * 60 / 1000;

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
}
