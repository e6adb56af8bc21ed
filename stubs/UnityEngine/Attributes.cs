// Stand-ins for Unity engine attributes and enums that the scripts name.
using System;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu (string itemName)
		{
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum KeyCode
	{
		None,
		/// <summary>
		/// Escape is 1 here, not Unity's 27, so a key cast to a number differs.
		/// </summary>
		Escape
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}
}
