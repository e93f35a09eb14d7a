using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Spawns random pickups ahead of the player and passes pickup events on to GameController.
/// </summary>
public class PickUpController : MonoBehaviour {



    private GameController _gameController;
    private PathGenerator _pathGenerator;

    public GameObject[] PickUps;
	// Use this for initialization
	void Awake () {

        _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        _pathGenerator = GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>();
	}

    IEnumerator Start()
    {
        // Keeps spawning for the life of this object, every 3 to 10 seconds.
        while (true)
        {
            GeneratePickUp();
            yield return new WaitForSeconds(Random.Range(3f, 10f));
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Generates randomly from list of pickup generation pool objects on random lanes with random time delays
    /// </summary>
    private void GeneratePickUp()
    {
        // Generates Pickupy GameObjects from list of prefabs and instantiates them on last grabbed tile with some offset
        int randomInteger = Random.Range(0, PickUps.Length);
        // Spawns at the furthest tile's z and y, with x spread across ±3.68, which sets how wide
        // the road is for pickups.
        Instantiate(PickUps[randomInteger], 
                                    new Vector3(Random.Range(-3.68f, 3.68f), _pathGenerator.LastTile.transform.position.y + 0.5f, _pathGenerator.LastTile.transform.position.z),
                                   Quaternion.identity);
    }


    /// <summary>
    /// Sends message to gamecontroller for picking up items
    /// </summary>
    /// <param name="name">Name of the object that was picked up</param>
    public void PickUpTaken(string name)
    {
        _gameController.PickUpPicked(name);
    }
}
