namespace GameSecurity
{
	/// <summary>
	/// An int kept masked in memory, so that the plain value is never stored.
	/// </summary>
	public struct safeInt
	{
		static readonly System.Random keys = new System.Random ();

		int masked;
		int key;

		public safeInt (int value)
		{
			key = keys.Next ();
			masked = value ^ key;
		}

		public static implicit operator safeInt (int value)
		{
			return new safeInt (value);
		}

		public static implicit operator int (safeInt value)
		{
			return value.masked ^ value.key;
		}

		public override string ToString ()
		{
			return ((int)this).ToString ();
		}
	}
}
