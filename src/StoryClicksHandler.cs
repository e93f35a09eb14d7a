using UnityEngine;

/// <summary>
/// Story screen buttons; both Ok and Skip load the next level in build order.
/// </summary>
public class StoryClicksHandler : MonoBehaviour {
	#region References
	
	public GameObject OkButton, TypingGameObject;
	
	#endregion
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void EnableOkButton(){
		OkButton.SetActive (true);
		TypingGameObject.SetActive (false);
	}
	
	public void Ok(){
		// Fails if the story screen is the last scene in the build.
		Application.LoadLevel (Application.loadedLevel+1);
	}
	
	public void Skip(){
		Application.LoadLevel (Application.loadedLevel+1);
	}
}
