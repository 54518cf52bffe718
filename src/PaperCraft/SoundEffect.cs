using UnityEngine;

namespace PaperCraft {
    /*
        Classe acoplada a todos os GameObject's que vão emitir som que não sejam trilha.
        PlaySoundOneShot - Toca sons que não vão ser pausados como explosões.
        SetSound - Atualiza a referencia da fonte de som do prefab
        SetLoop - Define se o som do prefab vai tocar em looping ou não.
        PlaySound - Começar o som
        StopSound - Para o som
    */

	public class SoundEffect : MonoBehaviour {

		private GameController	game;
		public AudioLoader		audioLoader;
		private AudioSource 	audioSrc;

		void Awake(){
			game = FindObjectOfType<GameController>();

			if(!audioLoader && !game){
				audioLoader = FindObjectOfType<AudioLoader>();
			}

			if(!audioLoader && game){
				audioLoader = game.audioLoader;
			}

			if(!gameObject.GetComponent<AudioSource>()){
				audioSrc = gameObject.AddComponent<AudioSource>();
			}else{
				audioSrc = gameObject.GetComponent<AudioSource>();
			}
		}

        void Start() {
        }

        public void PlaySoundOneShot(string _snd) {
            if (audioLoader == null) { return; }
            if (audioLoader.sounds == null) { return; }
            if (audioLoader.sounds.Count == 0) { return; }

			// A missing or null clip is skipped. Loop is switched off even while a sound plays, so
			// a looping sound ends after its current pass, and the new clip is dropped in that
			// case.
			if(audioSrc && audioLoader.sounds.ContainsKey(_snd) && audioLoader.sounds[_snd]){
				audioSrc.loop = false;
				if(!audioSrc.isPlaying){
					audioSrc.clip = audioLoader.sounds[_snd];
					// With sound effects off, the clip is still assigned but not played.
					if(Settings.GetSoundEffetcs){ audioSrc.Play(); }
				}
			}		
		}

		public SoundEffect SetSound(string _snd){
			if(!audioLoader && !game){
				audioLoader = FindObjectOfType<AudioLoader>();
			}else if(game){
				audioLoader = game.audioLoader;
			}

			// A clip that is playing is never swapped.
			if(audioSrc && audioLoader.sounds.ContainsKey(_snd) && !audioSrc.isPlaying){
				audioSrc.clip = audioLoader.sounds[_snd];
			}
			return this;
		}

		public SoundEffect SetLoop(bool _loop){
			if(audioSrc){ audioSrc.loop = _loop; }
			return this;
		}

		public SoundEffect PlaySound(){
			if(audioSrc && !audioSrc.isPlaying){
				if(Settings.GetSoundEffetcs){ audioSrc.Play(); }
			}
			return this;
		}

		public SoundEffect StopSound(){
			if(audioSrc){
				audioSrc.Stop();
			}
			return this;
		}

	}//end class
}//End namespace
