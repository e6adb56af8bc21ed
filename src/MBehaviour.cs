using UnityEngine;

/// <summary>
/// The game's base behaviour; it adds nothing to MonoBehaviour.
/// </summary>
public class MBehaviour : MonoBehaviour
{
}
