using UnityEngine;

namespace PaperCraft {
	// The player's sound settings, kept in PlayerPrefs. Both are on until read otherwise.
	public class Settings : MonoBehaviour {

		public static event System.Action onMusicSettingEvent;

		public static bool GetBgMusic { get; private set; } = true;
		public static bool GetSoundEffetcs { get; private set; } = true;

		void Awake(){
			ReadSettings();
		}

		public void ReadSettings(){
			GetBgMusic = PlayerPrefs.GetInt("BgMusic", 1) == 1;
			GetSoundEffetcs = PlayerPrefs.GetInt("SoundEffects", 1) == 1;
		}

		// The settings screen's music toggle.
		public void SetBgMusic(bool _on){
			PlayerPrefs.SetInt("BgMusic", _on ? 1 : 0);
			GetBgMusic = _on;
			if(onMusicSettingEvent != null){ onMusicSettingEvent(); }
		}

		// The settings screen's sound effects toggle.
		public void SetSoundEffects(bool _on){
			PlayerPrefs.SetInt("SoundEffects", _on ? 1 : 0);
			GetSoundEffetcs = _on;
		}

	}//end class
}//End namespace
