using UnityEngine;
using System.Collections;

public class EnemyAIController : MonoBehaviour 
{
	public GameObject[] AICars;
	public int CarNumber = 0;
	public float WaitTime = 45;
	private PathGenerator _pathGenerator;
	private PlayerController _playerController;
	public ParticleSystem PlayerCarExplosion;

	/// <summary>
	/// WaitTime is read again on every loop, so the 5 or 45 set by InstantiateAICar takes effect
	/// for the next wait.
	/// </summary>
	IEnumerator Start()
	{
		while(true)
		{
			yield return new WaitForSeconds(WaitTime);
			InstantiateAICar ();
		}
	}

	void Awake ()
	{
		_pathGenerator = GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>();
		_playerController = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();
	}

	void Update () 
	{

	}

	void FixedUpdate()
	{

	}

	/// <summary>
	/// This coroutine is called when player destroys AI car.
	/// Create explosions, disable , destroy,yield etc.
	/// </summary>
	/// <returns>The car.</returns>
	/// <param name="trans">Trans.</param>
	public IEnumerator DestroyCar(Transform trans)
	{
		CreateExplosion (trans.position,PlayerCarExplosion);
		trans.rigidbody.AddExplosionForce (600, trans.position,20);
		// Expects a child named Arrow.
		Destroy (trans.FindChild ("Arrow").gameObject);
		_playerController.AIDestructionInitiated ();
		// WaitForSeconds uses scaled time, so at 0.5 the 1.5 second wait lasts 3 real seconds. The
		// time scale is not restored here.
		Time.timeScale = 0.5f;
		Camera.main.GetComponent<SmoothFollowCSharp>().target = trans;
		Camera.main.GetComponent<SmoothFollowCSharp>().IsDestroyed = true;
		yield return new WaitForSeconds (1.5f);
		CreateExplosion (trans.position,PlayerCarExplosion);
		Destroy (trans.gameObject);
		StartCoroutine(_playerController.AIDestroyed());
	}

	/// <summary>
	/// This function is used to create explosion effect when player destroys AI car.
	/// </summary>
	/// <param name="con">Con.</param>
	/// <param name="Explosion">Explosion.</param>
	public void CreateExplosion(ContactPoint con, ParticleSystem Explosion)
	{
		Quaternion normalRotation = Quaternion.FromToRotation(Vector3.up, con.normal);
		Instantiate(Explosion, new Vector3(con.point.x,con.point.y,con.point.z), normalRotation);
	}

	/// <summary>
	/// This function is used to create explosion effect when player destroys AI car.
	/// </summary>
	/// <param name="pos">Pos.</param>
	/// <param name="Explosion">Explosion.</param>
	public void CreateExplosion(Vector3 pos, ParticleSystem Explosion)
	{
		Instantiate(Explosion, pos, Quaternion.identity);
	}

	/// <summary>
	/// This function is used to instantiate AI car after calculated time.
	/// </summary>
	void InstantiateAICar()
	{
		// Only one Enemy may exist at a time; while one does, the spawn is retried after 5
		// seconds.
		if (GameObject.FindGameObjectWithTag("Enemy") == null)
		{
			// Spawns at LastTile's position, taking AICars in order and wrapping back to the
			// first.
			Instantiate(AICars[CarNumber], _pathGenerator.LastTile.transform.position, Quaternion.identity);
			CarNumber = CarNumber + 1;
			WaitTime = 45;
		}
		else
		{
			WaitTime = 5;
		}
		if(CarNumber >= AICars.Length)
		{
			CarNumber = 0;
		}
	}
}
