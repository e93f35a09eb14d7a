using UnityEngine;
using System.Collections;

public class CoinAttractor : MonoBehaviour 
{
	public bool IsMagnetEnabled = false;
	public float StartTime = 0;
	public float MagnetTime;

	void Start () 
	{
	
	}
	

	void Update () 
	{
		if(IsMagnetEnabled)
		{
			// Each frame, every Coins collider within 20 units is moved by Slerp with t 0.5 toward
			// the car.
			Collider[] overlaped = Physics.OverlapSphere(gameObject.transform.position,20);
			for (int i = 0; i < overlaped.Length; i++) 
			{
				if (overlaped [i].tag == "Coins") 
				{
					overlaped[i].transform.position = Vector3.Slerp(overlaped[i].transform.position,gameObject.transform.position,0.5f);
				}
			}
		}
	}

	/// <summary>
	/// This is a coroutine which is called when magnet power up is collected from powerp up pick up script.
	/// </summary>
	/// <returns>The magnet. Disables the effect of magnet after a particular time.</returns>
	public IEnumerator DisableMagnet()
	{
		// This only switches the magnet off; the caller sets IsMagnetEnabled and starts this
		// coroutine.
		yield return new WaitForSeconds(MagnetTime);
		IsMagnetEnabled = false;
	}
}
