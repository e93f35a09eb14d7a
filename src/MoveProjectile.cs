/*
 * Moves this projectile onto its Target each frame. On hitting a Traffic-tagged object, it
 * destroys both that object and itself.
 */
using UnityEngine;

public class MoveProjectile : MonoBehaviour {
    public GameObject Target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // With t = 1, Slerp returns the end point, so the projectile jumps to the target's
        // position every frame. The Target must be set and still alive.
        transform.position = Vector3.Slerp(transform.position, Target.transform.position, 1);
	}

    void OnCollisionEnter(Collision otherCollider)
    {
        if (otherCollider.gameObject.tag == "Traffic")
        {
            Destroy(otherCollider.gameObject);
            // Destroy is deferred to the end of the frame, so the name can still be read here.
            Debug.Log(otherCollider.gameObject.name + " Destroyed");
            Destroy(gameObject);
        }
    }
}
