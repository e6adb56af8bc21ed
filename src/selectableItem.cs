using UnityEngine;

/// <summary>
/// An item that the VR cursor can select.
/// </summary>
public class selectableItem : MonoBehaviour
{
	public bool isSelected;
}
