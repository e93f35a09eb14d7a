/*
 * Plays clips from an inspector-filled list by name, at the main camera's position and half
 * volume; every entry with a matching name plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioController : MonoBehaviour 
{
	[System.Serializable]
	public class AudioList
	{
		public string Name;
		public AudioClip File;
	}

	public List<AudioList> AudioClips;
	

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	public void PlaySound(string nameOfAudio)
	{
		for(int i=0;i<AudioClips.Count;i++)
		{
			if(nameOfAudio.Equals(AudioClips[i].Name))
			{
				// While the game is paused, timeScale is set to 1 for the call and set back to 0
				// afterwards.
				if(Time.timeScale == 0)
				{
					Time.timeScale = 1;
					AudioSource.PlayClipAtPoint(AudioClips[i].File, Camera.main.transform.position,0.5f);
					Time.timeScale = 0;
				}
				else
				{
					AudioSource.PlayClipAtPoint(AudioClips[i].File, Camera.main.transform.position,0.5f);
				}
			}
		}
	}
}
