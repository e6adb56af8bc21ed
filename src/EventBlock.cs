using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An event point of a room and the enemies the player meets there.
/// </summary>
public class EventBlock : MonoBehaviour
{
	public List<EnemyController> enemies = new List<EnemyController> ();

	void Awake ()
	{
		this.GetComponentInParent<MapComponent> ().eventBlockRegister (this);
	}

	public bool cleared {
		get {
			foreach (EnemyController enemy in enemies)
				if (enemy != null && enemy.state != enemyState.Dead)
					return false;
			return true;
		}
	}
}
