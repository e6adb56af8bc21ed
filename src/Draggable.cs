/*
 * Makes a sprite object draggable through OnPress and OnDrag messages, moving it toward the
 * pointer's world point at a capped speed. While held, its sprites go to TouchBackground's top
 * sorting layer; on release they return to a stored layer and the object snaps to a position
 * TouchBackground picks. Non-stackable items register with TouchBackground for their lifetime.
 * Out-of-bound notifications wait for the next Update before reaching listeners.
 */
using UnityEngine;

public class Draggable : MonoBehaviour
{
	public new Collider collider;

	private Vector3 destination;

	public float MaxSpeed = 1f;
	public float Rebounce = 3f;

	private bool dragged;

	private bool pickedUp;

	public bool isDragged {
		get { return pickedUp; }
	}

	public bool NonStackable;

	public bool CanDropOnNonStackable;

	public SpriteRenderer[] sprites = new SpriteRenderer[0];

	int oriLayer;

	/// <summary>
	/// Puts every sprite on the sorting layer named "s" plus the number, e.g. 3 gives "s3", and
	/// records that layer's ID to restore on drop.
	/// </summary>
	public void InitLayer (int layer)
	{
		foreach (SpriteRenderer s in sprites) {
			s.sortingLayerName = "s" + layer.ToString ();
			oriLayer = s.sortingLayerID;
		}
	}

	private void Awake ()
	{
		// Only stackable items record a starting layer here; non-stackable ones never restore
		// layers on drop.
		if (!NonStackable && sprites.Length > 0)
			oriLayer = sprites [0].sortingLayerID;
	}

	// Use this for initialization
	private void Start ()
	{
		if (NonStackable) {
			TouchBackground.AddNonStackable (this);
		}
	}

	// Update is called once per frame
	private void Update ()
	{
		if (dragged) {
			// ClampMagnitude caps each frame's step at MaxSpeed times frame time, e.g. 1 unit per
			// second at 60 fps moves at most about 0.0167 units.
			transform.position += Vector3.ClampMagnitude (destination - transform.position, MaxSpeed * Time.deltaTime);
		}

		if (outOfBoundTriggered) {

			outOfBoundTriggered = false;

			if (trigger != null)
				trigger ();
		}
	}

	GenericTrigger trigger;

	public void AddListener (GenericTrigger listener)
	{
		trigger += listener;
	}

	public void RemoveListener (GenericTrigger listener)
	{
		trigger -= listener;
	}

	private void OnPress (bool pressed)
	{
		if (pressed == false) {

			dragged = false;
			pickedUp = false;

			if (!NonStackable) {

				foreach (SpriteRenderer s in sprites) {
					s.sortingLayerID = oriLayer;
				}
			}

			// Objects allowed on non-stackables use the stacking search, others the non-stack one;
			// only x and y are taken, keeping the current depth.
			Vector3 dropPos = CanDropOnNonStackable ? TouchBackground.ClosestMovableCanStack (this, transform.position, Rebounce, false) : TouchBackground.ClosestMovableNonStack (this, transform.position, Rebounce, 8, false);

			transform.position = new Vector3 (dropPos.x, dropPos.y, transform.position.z);
		} else {

			pickedUp = true;

			foreach (SpriteRenderer s in sprites) {
				s.sortingLayerID = TouchBackground.TopLayer;
			}
		}
	}

	private void OnDrag (Vector2 delta)
	{
		// destination changes only when a drag event arrives; Update keeps easing toward the last
		// one.
		destination = TouchBackground.WorldPoint (transform.position.z);
		dragged = true;
	}

	private bool outOfBoundTriggered;

	public void OutOfBoundTrigger ()
	{
		// Sets a flag instead of calling listeners, so they run from this object's next Update.
		outOfBoundTriggered = true;
	}

	private void OnDestroy ()
	{
		if (NonStackable) {
			TouchBackground.RemoveNonStackable (this);
		}
	}
}
