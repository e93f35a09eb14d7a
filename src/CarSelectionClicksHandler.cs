using UnityEngine;
using System.Collections;

public class CarSelectionClicksHandler : MonoBehaviour 
{
	public GameObject[] SelecitonCars;
	public int CurrentCarNumber;
	public int TotalCars;

	private SmoothFollowCSharpMainMenu _CameraFollow;

	void Awake ()
	{
		_CameraFollow = Camera.main.GetComponent<SmoothFollowCSharpMainMenu>();
	}

	void Start () 
	{
		// Loads an interstitial early so Play has one to show.
		AdmobAd.Instance().LoadInterstitialAd(true);
		TotalCars = SelecitonCars.Length;
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
		}
	}
	

	void Update () 
	{
		// GetKey is true every frame the key is held, so scene 0 can be requested repeatedly.
		if (Input.GetKey (KeyCode.Escape)) 
		{
			Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// This function moves camera right and increments current car number by 1. 
	/// The camera follow script is disabled while the camera is moved to the selected car.
	/// </summary>
	public void GoRight()
	{
		// Keeps CurrentCarNumber within 0 to TotalCars - 1.
		if(CurrentCarNumber + 1 < TotalCars)
		{
			CurrentCarNumber = CurrentCarNumber + 1;
			_CameraFollow.enabled = false;
			// Lerp clamps t to 1, so t = 2 puts the camera right on the car's position before
			// following resumes.
			_CameraFollow.transform.position = Vector3.Lerp(_CameraFollow.transform.position, SelecitonCars[CurrentCarNumber].transform.position,2);
			_CameraFollow.enabled = true;
			_CameraFollow.target = SelecitonCars[CurrentCarNumber].transform;
		}
	}

	/// <summary>
	/// This function moves camera left and decrements current car number by 1. 
	/// The camera follow script is disabled while the camera is moved to the selected car.
	/// </summary>
	public void GoLeft()
	{
		// Keeps CurrentCarNumber from going below zero.
		if(CurrentCarNumber > 0)
		{
			CurrentCarNumber = CurrentCarNumber - 1;
			_CameraFollow.enabled = false;
			_CameraFollow.transform.position = Vector3.Lerp(_CameraFollow.transform.position, SelecitonCars[CurrentCarNumber].transform.position,2);
			_CameraFollow.enabled = true;
			_CameraFollow.target = SelecitonCars[CurrentCarNumber].transform;
		}
	}

	/// <summary>
	/// Coroutine is used to set main camera's follow target to the given car after a short delay.
	/// </summary>
	/// <returns>The car.</returns>
	/// <param name="currentCarNumber">Current car number.</param>
	IEnumerator ChangeCar(int currentCarNumber)
	{
		yield return new WaitForSeconds (1.55f);
		Camera.main.GetComponent<SmoothFollowCSharpMainMenu>().target = SelecitonCars[currentCarNumber].transform;
	}

	/// <summary>
	/// This function shows the ad and then loads the game level saving currently selected car number.
	/// </summary>
	public void Play()
	{
		// The ad is shown, the next one is requested, and the choice is saved under "Car Number"
		// before the next scene by build index loads.
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
		PlayerPrefs.SetInt("Car Number",CurrentCarNumber);
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
