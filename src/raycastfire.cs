using UnityEngine;

/// <summary>
/// The weapon's hit detector: each fire casts projectilecount rays along its forward, spread by
/// inaccuracy, and damages the living enemy each ray hits, marking the hit head or body.
/// </summary>
public class raycastfire : MonoBehaviour
{
	public float inaccuracy = 0.02f;
	public float damage = 50f;
	public float range = 100f;
	public float force = 500f;
	public float actionErr = 0.01f;
	public int projectilecount = 1;
	public float reactForce = 5f;

	void fire ()
	{
		for (int i = 0; i < projectilecount; i++) {
			Vector3 spread = new Vector3 (Random.Range (-inaccuracy, inaccuracy), Random.Range (-inaccuracy, inaccuracy), 0f);
			Ray ray = new Ray (transform.position, transform.forward + transform.rotation * spread);
			RaycastHit hit;
			if (!Physics.Raycast (ray, out hit, range))
				continue;
			EnemyController enemy = hit.transform.GetComponentInParent<EnemyController> ();
			if (enemy == null || enemy.state == enemyState.Dead)
				continue;
			enemy.dmgPart = enemy.NormalHead != null && hit.transform == enemy.NormalHead.transform ? DamagePart.Head : DamagePart.Body;
			enemy.SendMessage ("onDamage", damage, SendMessageOptions.DontRequireReceiver);
		}
	}
}
