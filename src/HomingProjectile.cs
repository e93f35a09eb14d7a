using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Missile that locks onto the nearest traffic car in range after a fuse delay and steers toward
/// it.
/// </summary>
public class HomingProjectile : MonoBehaviour {
	public float MissileVelocity;							// How fast the rocket is going initially
	public float Turn;										// How fast it can turn
    public float FuseDelay;
    public GameObject MissileModel;

    public AudioClip MissileClip;
	public Transform Target;							    // Let's have a target for the missle
	
	public LayerMask layersToCheck;
    private Rigidbody _homingProjectile;							
	
	// At the start of the game..
	void Awake () {
        _homingProjectile = transform.rigidbody;				// Get the rocket missle model
    }

    private IEnumerator Start()
    {


        StartCoroutine(Fire());
        // The missile is destroyed five seconds after spawning, whether or not it hits.
        yield return new WaitForSeconds(5f);
        Destroy(gameObject);
    }
    private IEnumerator Fire()
    {
        yield return new WaitForSeconds(FuseDelay);
        float distance = Mathf.Infinity;


        // The 200-unit radius and the layer mask limit which colliders can become targets.
        Collider[] trafficCars = Physics.OverlapSphere(new Vector3(transform.position.x, transform.position.y,transform.position.z), 200, layersToCheck);
        foreach (Collider go in trafficCars)
        {

            // Squared distance is enough for comparing which car is nearest and saves a square
            // root.
            var diff = (go.transform.position - transform.position).sqrMagnitude;
            if (diff < distance)
            {



                distance = diff;
                Target = go.transform;
            }
        }
       
        // The launch impulse comes before unparenting, so the missile leaves in the direction it
        // faced on the car.
        rigidbody.AddForce(transform.forward * 100000, ForceMode.Impulse);
       
        transform.parent = null;
    }
	// Update is called once per frame
	void Update () {
        
	}
    void FixedUpdate()
    {
        // With no car found the missile flies on its impulse alone until the timed Destroy.
        if (Target == null || _homingProjectile == null)				// If there is no target..
            return;												// Cancel the FixedUpdate because we won't need it
                                                                // Calculate which direction to fly the missile
        _homingProjectile.velocity = transform.forward * MissileVelocity;	// Set the missle's velocity so that it will fly straight

        // Turn is degrees per physics step, so the turn rate depends on the fixed timestep.
        var targetRotation = Quaternion.LookRotation(Target.position - transform.position);

        // Smoothly rotate towards the target point.

        _homingProjectile.MoveRotation((Quaternion.RotateTowards(transform.rotation, targetRotation, Turn)));
    }

    void OnCollisionEnter(Collision otherCollider)
    {
        Debug.Log("Collided WITH" + otherCollider.gameObject.name);
        if (otherCollider.gameObject.tag == "Traffic")
        {
            
            Debug.Log("Collided with Target");
            // Removes only the collider's own object; if the car's root is a parent, that parent
            // stays.
            Destroy(otherCollider.gameObject);
            Destroy(gameObject);
            
        }
    }
}
