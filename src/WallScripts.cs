/*
 * Pushes the player sideways off the side walls. On first contact, and on every physics step while
 * touching, a Player-tagged body is turned a fifth of the way toward zero rotation and pushed
 * along x.
 */
using UnityEngine;

public class WallScripts : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		void OnCollisionEnter (Collision other)
		{
				if (other.gameObject.tag == "Player") {

						// WallLeft pushes along +x and WallRight along -x; a wall with any other
						// name does nothing.
						if (gameObject.name == "WallLeft") {

								// With a factor of 0.2 per call, repeated contact brings the
								// rotation to zero over several steps rather than in one.
								other.transform.rotation = Quaternion.Lerp (other.transform.rotation, Quaternion.Euler (0, 0, 0), 0.2f);
								other.rigidbody.AddForce (Vector3.right * 50f);
								
						} else if (gameObject.name == "WallRight") {

								other.transform.rotation = Quaternion.Lerp (other.transform.rotation, Quaternion.Euler (0, 0, 0), 0.2f);
								other.rigidbody.AddForce (-Vector3.right * 50f);
						}
				}
		}

		void OnCollisionStay (Collision other)
		{
				if (other.gameObject.tag == "Player") {
						
						if (gameObject.name == "WallLeft") {
								
								other.transform.rotation = Quaternion.Lerp (other.transform.rotation, Quaternion.Euler (0, 0, 0), 0.2f);
								other.rigidbody.AddForce (Vector3.right * 50f);
								
						} else if (gameObject.name == "WallRight") {
								
								other.transform.rotation = Quaternion.Lerp (other.transform.rotation, Quaternion.Euler (0, 0, 0), 0.2f);
								other.rigidbody.AddForce (-Vector3.right * 50f);
						}
				}
		
		}
}
