/*
 * Lowers Health by DecreaseRate on each collision with the Player. At zero it starts DestroyCar,
 * disables AICarMechanics and flips the car over.
 */
using UnityEngine;

public class AIHealth : MonoBehaviour 
{
	public float Health;
	public float DecreaseRate;

	private EnemyAIController _enemyAiController;
	private bool IsDead;
	
	void Awake()
	{
		_enemyAiController = GameObject.FindGameObjectWithTag("EnemyController").GetComponent<EnemyAIController>();
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// IsDead keeps this branch from running again while Health stays at or below zero.
		if(Health <= 0 && !IsDead)
		{
			StartCoroutine(_enemyAiController.DestroyCar(this.transform));
			gameObject.GetComponent<AICarMechanics>().enabled = false;
			gameObject.transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,180f);
			IsDead = true;
		}
	}

	void OnCollisionEnter(Collision otherCollider)
	{
		if(otherCollider.gameObject.tag == "Player" && Health > 0)
		{
			Health = Health - DecreaseRate;
		}
	}
}
