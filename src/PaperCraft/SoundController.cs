using UnityEngine;
using System.Collections.Generic;

namespace PaperCraft {
    /*
        Controlador universal de música. 
        É instanciado uma primeira vez na tela de título.
        No método Awake verificamos se já existe outro SoundController.cs carregado.
        Se existir nos destruimos o novo para evitar duas músicas tocando ao mesmo tempo.

        Carregamos as músicas na Dictionary<> music. São as músicas de background para cada cenário.

        O método MusicSwitch() é chamado por Start() e sempre que o evento SceneController.OnLevelLoad
        é disparado. Esse evento acontece toda vez que trocamos de cena.
        Dentro do MusicSwitch nós verificamos em que cena estamos pelo comando Application.loadedLevelName
        e chamamos o método PlayMusic com o nome da música que queremos tocar para aquela cena. Como exemplo
        chamamos PlayMusic("PaperCraftWar", true). Onde true é o parâmetro de looping.

        Cada música é única e está em um lugar na Dictionary<> music. Mas podemos ter apenas uma música 
        tocando por vez. Por isso o MusicSwitch primeiro chama StopMusic, que para o audioSrc, 
        e depois PlayMusic, que carrega a nova música no audioSrc e a toca.

    */

	public class SoundController : MonoBehaviour {

		public Dictionary<string,AudioClip> music;
		private Dictionary<string,AudioClip> sound;
		private AudioSource audioSrc;

		void Awake(){
			if(FindObjectsOfType(GetType()).Length > 1){
				Destroy(gameObject);
			}

			if(!GetComponent<AudioSource>()){
				audioSrc = gameObject.AddComponent<AudioSource>();
			}else{
				audioSrc = GetComponent<AudioSource>();
			}

			music = new Dictionary<string,AudioClip>(){
				{"SilentKiller", 	Resources.Load("Music/SilentKiller")		as AudioClip},
				{"BloodSoil", 		Resources.Load("Music/BloodSoil")			as AudioClip},
				{"PaperCraftWar", 	Resources.Load("Music/PaperCraftWar")		as AudioClip},
				{"Victory", 		Resources.Load("Music/Victory")				as AudioClip},
				{"PaperCraftDown", 	Resources.Load("Music/PaperCraftDown")		as AudioClip},
			};
			// Keeps the player alive across scene loads so the music carries over.
			DontDestroyOnLoad(this);

            // To avoid null reference exception at Build for Android
            if (FindObjectOfType<SceneController>()) {
                // The static event is only subscribed when a SceneController exists as this object
                // wakes. Without one, music changes only through Start and the music setting.
                SceneController.OnLevelLoad += MusicSwitch;
            }

            if (FindObjectOfType<Settings>()) {
                Settings.onMusicSettingEvent += MusicSettingChanged;
            }
        }

        void Start () {
			// Picks music for the scene this object starts in.
			MusicSwitch();
		}

        /*
            O método MusicSwitch é chamdado pelo evento SceneController.OnLevelLoad.
            Significa que toda vez que uma nova cena foi carregada esse método é executado.
            Isso permite que tenhamos diversas musicas de background sendo gerenciada nesse arquivo.

            As musicas que estão no Dictionary<> music são carregadas pelo método Awake().

            Usamos PlayMusic() pra tocar a música. O parametro true significa looping, 
            que a música deve tocar eternamente.         
        */
        public void MusicSwitch(){
            // Settings are read first because PlayMusic checks Settings.GetBgMusic.
            if(FindObjectOfType<Settings>()){
                FindObjectOfType<Settings>().ReadSettings();
            }

            // Scenes not listed here leave whatever is playing untouched.
            switch(Application.loadedLevelName){
                case "TitleScreen":
                    StopMusic();
                    PlayMusic("PaperCraftDown");
                    break;
                case "SceneStats":
                    StopMusic();
                    // The victory track plays once instead of looping.
                    PlayMusic("Victory", false);
                    break;
                case "Scene0":
                    StopMusic();
                    PlayMusic("PaperCraftWar");
                    break;
                case "SceneSnow":
                    StopMusic();
                    PlayMusic("BloodSoil");
                    break;
                case "SceneBadlands":
                    StopMusic();
                    PlayMusic("SilentKiller");
                    break;
            }
        }        

		public void PlayMusic(string _song, bool _loop = true){
			// New clips load only when the source is silent, so callers stop the current music
			// first or the request is ignored. Nothing starts while background music is off.
			if(audioSrc && !audioSrc.isPlaying && Settings.GetBgMusic){
				audioSrc.volume = 0.55f;
				// An unknown song name throws here, because the indexer is used without a key
				// check.
				audioSrc.clip = music[_song];
				audioSrc.loop = _loop;
				audioSrc.Play();
			}
		}

        public void StopMusic() {
			if(audioSrc && audioSrc.isPlaying){
				audioSrc.Stop();
			}
		}

        /// <summary>
        /// Turning music back on goes through MusicSwitch, which restarts the current scene's track
        /// from the beginning.
        /// </summary>
        public void MusicSettingChanged() {
            if (!Settings.GetBgMusic) { StopMusic(); }
            else { MusicSwitch(); }
        }

	}//End Class
}//End namespace
