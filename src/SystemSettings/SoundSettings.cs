using DarkTonic.MasterAudio;

namespace SystemSettings
{
	public static class SoundSettings
	{
		/// <summary>
		/// Hands the saved volumes to the audio system: sound effects to the master volume, music to the
		/// playlists.
		/// </summary>
		public static void updateVolume ()
		{
			MasterAudio.MasterVolumeLevel = SettingData.instance.sfxVolume;
			MasterAudio.PlaylistMasterVolume = SettingData.instance.musicVolume;
		}
	}
}
