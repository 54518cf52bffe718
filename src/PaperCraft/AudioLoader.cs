using UnityEngine;
using System.Collections.Generic;

namespace PaperCraft {
	// Loads every clip under Resources/Sounds, each under its name.
	public class AudioLoader : MonoBehaviour {

		public Dictionary<string, AudioClip> sounds;

		void Awake(){
			sounds = new Dictionary<string, AudioClip>();
			foreach(AudioClip clip in Resources.LoadAll("Sounds")){
				sounds[clip.name] = clip;
			}
		}

	}//end class
}//End namespace
