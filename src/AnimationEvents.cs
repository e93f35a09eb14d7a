/*
 * Disable passes this object and false to Helper.EnableDisable.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour 
{
	Helper _helper = new Helper();

	void Start () 
	{
	
	}
	

	void Update () 
	{
	
	}

	public void Disable()
	{
		_helper.EnableDisable(gameObject,false);
	}
}
