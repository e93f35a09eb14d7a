// Stand-in for the EffectSettings component of the particle-effect asset on the Phoenix effect: it flies its
// object toward Target at MoveSpeed and, on reaching it, sets off ExplosionEffect there and destroys the
// target and itself; with no target, or past MoveDistance, it destroys itself.
using UnityEngine;

public class EffectSettings : MonoBehaviour
{
	public GameObject Target;
	public float MoveSpeed;
	public float MoveDistance;
	public ParticleSystem ExplosionEffect;
	float travelled;

	void Update()
	{
		if (!Target || travelled > MoveDistance)
		{
			Destroy(gameObject);
			return;
		}
		Vector3 toTarget = Target.transform.position - transform.position;
		float step = MoveSpeed * Time.deltaTime;
		travelled += step;
		if (toTarget.magnitude > step)
		{
			transform.position = transform.position + toTarget.normalized * step;
			return;
		}
		Instantiate(ExplosionEffect, Target.transform.position, Quaternion.identity);
		Destroy(Target);
		Destroy(gameObject);
	}
}
