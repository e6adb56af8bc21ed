namespace SystemSettings
{
	/// <summary>
	/// The player's settings, saved and loaded with P6Save.
	/// </summary>
	public class SettingData
	{
		static SettingData _instance;

		public static SettingData instance {
			get {
				if (_instance == null)
					_instance = new SettingData ();
				return _instance;
			}
		}

		public float sfxVolume = 1f;
		public float musicVolume = 1f;
		public float sensitivity = 1f;
		public string language = "en";
		public int cloudSave;
		public int nametag = 1;
	}
}
