// Stand-in for the Google Analytics plug-in (the analytics service can't be reached here): it prints each
// screen that the game logs.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		Engine.Print("Analytics: screen " + title);
	}
}
