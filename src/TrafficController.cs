/*
 * Spawns traffic cars ahead of the player from a coroutine Start that loops forever. Each round
 * draws a wait time, spawns a random prefab unless it is the same as the previous pick, then
 * sleeps. After five spawns the wait range shrinks for good. PlayerCollided decides whether a hit
 * removes the traffic car or stops the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrafficController : MonoBehaviour {

	#region References
	
	public List<GameObject> DummyCars;
	public float RandomValue = 0;
	private int _prevCarRandomVal;
	private GameObject _player;
	private PlayerController _playerController;
	private PathGenerator _pathGenerator;
	private int TrafficIterationCount;

	#endregion
	public bool CanGenerateTraffic = true;
	public float[] TrafficRandomPositions;
	public float minValue = 3, maxValue = 10;


	void Awake(){
		_playerController = GameObject.FindGameObjectWithTag ("PlayerController").GetComponent<PlayerController>();
		_pathGenerator = GameObject.Find ("PathGenerator").GetComponent<PathGenerator>();
	}




	// Use this for initialization
	IEnumerator Start () {
		_player = GameObject.FindGameObjectWithTag("Player");
		Debug.Log(Vector3.Distance(_player.transform.position,_pathGenerator.LastTile.transform.position));
		while(true){
		
			// Waits are 3 to 10 s until five cars have spawned, then 0.3 to 1 s. The counter only
			// grows when a car actually spawns.
			if(TrafficIterationCount<5){

						RandomValue = Random.Range (minValue, maxValue);

			}else{
				minValue = 0.3f;
				maxValue =1;

						RandomValue = Random.Range (minValue, maxValue);
				
			}


			// While disabled, the loop keeps drawing waits but spawns nothing.
			if(CanGenerateTraffic){
	 			GenerateTraffic ();
			}
	 		yield return new WaitForSeconds(RandomValue);
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
       	
	}


		private void GenerateTraffic(){
					int RandomTrafficCarIndex = Random.Range (0, DummyCars.Count);
			
						
						// A repeat of the last index skips this round with no retry. The previous
						// value starts at 0, so prefab 0 cannot be spawned first.
						if(RandomTrafficCarIndex!=_prevCarRandomVal){
						
								_prevCarRandomVal = RandomTrafficCarIndex;
								
								// x is a random lane from TrafficRandomPositions, y is the last
								// tile's height, and z is 250 ahead of the player.
								Instantiate(DummyCars[RandomTrafficCarIndex],new Vector3(TrafficRandomPositions[Random.Range(0,TrafficRandomPositions.Length)],_pathGenerator.LastTile.transform.position.y,_player.transform.position.z+250),Quaternion.identity);
								TrafficIterationCount++;
						}

		}
		
		public void PlayerCollided(string colliderName,GameObject parentGo){

		if (parentGo.transform.localEulerAngles.z == 180) {
						
						Debug.Log ("Triggered with the right angle");
						Destroy(parentGo);
						return;
				}
				_playerController.StopPlayerMovement ();


		}
}
