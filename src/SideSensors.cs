using UnityEngine;

/// <summary>
/// Has no behavior of its own.
/// </summary>
public class SideSensors : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
