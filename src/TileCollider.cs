/*
 * Recycles a road tile: each frame it checks whether the player has moved past the tile and, if
 * so, asks PathGenerator to move it.
 */
using UnityEngine;

public class TileCollider : MonoBehaviour {

	#region References
	private GameObject _player;
	private PathGenerator _pathGenerator;
	#endregion


	public float _zThreshold = 25.0f;
	
	void Awake () {
		_pathGenerator = GameObject.Find("PathGenerator").GetComponent<PathGenerator>();
	}
	
	// Use this for initialization
	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		
		float diff = _player.transform.position.y - transform.position.y;
		
		if(transform.position.y + diff == _player.transform.position.y){
			
			// Example: a tile at z 100 with bounds 50 deep is repositioned once the player passes
			// z 200.
			if(transform.position.z + 2 * renderer.bounds.size.z < _player.rigidbody.position.z){
				
				_pathGenerator.RepositionTile(transform);
				
			}
			
		}
	}
}
