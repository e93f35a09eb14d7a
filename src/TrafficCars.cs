using UnityEngine;

/// <summary>
/// Moves a traffic car forward each frame and removes it once it falls behind the player.
/// </summary>
public class TrafficCars : MonoBehaviour {

	#region References
	
	private GameObject _player;
	private PathGenerator _pathGenerator;
	#endregion
	
	public int Speed = 50;

	private int depthThreshold = 10;

	void Awake(){
		
	}



	// Use this for initialization
	void Start () {
				_player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {

		if (gameObject.rigidbody != null) {
			// With a rigidbody the car moves along world z and its rotation is reset every frame
			// to keep it upright.
			rigidbody.MovePosition(rigidbody.position+new Vector3(0,0,Speed*Time.deltaTime));	
			transform.localEulerAngles = Vector3.zero;
		} else {
			transform.Translate(Vector3.forward*Speed*Time.deltaTime);
		}
	
		// Removed once more than 10 units behind the player.
		if(transform.position.z+depthThreshold<_player.transform.position.z){
			Destroy(gameObject);
		}
	}



	public void CreateExplosion(ContactPoint con,ParticleSystem Explosion){
		var contactRotation = Quaternion.FromToRotation(Vector3.up,con.normal);
		Instantiate(Explosion,new Vector3(con.point.x,con.point.y,con.point.z),contactRotation);
	}


	public void CreateExplosion(Vector3 pos,ParticleSystem Explosion){
		
		Instantiate(Explosion,pos,Quaternion.identity);
	}

	void OnCollisionEnter(Collision otherCollider){

		// Both cars of an overlapping pair get this call, so only the one with the lower instance ID
		// removes the other.
		if (otherCollider.gameObject.tag == "Traffic" && otherCollider.gameObject.GetInstanceID() > gameObject.GetInstanceID()) {

			Destroy (otherCollider.gameObject);
				
		}



	}
}
