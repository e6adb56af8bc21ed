using UnityEngine;

/// <summary>
/// The player's weapon switching, blocked while a weapon reloads.
/// </summary>
public class weaponselector : MonoBehaviour
{
	public bool canswitch = true;
}
