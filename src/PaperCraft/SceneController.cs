using UnityEngine;

namespace PaperCraft {
	// Every scene holds one. It tells whoever listens that a new scene has loaded.
	public class SceneController : MonoBehaviour {

		public static event System.Action OnLevelLoad;

		void OnLevelWasLoaded(int _level){
			if(OnLevelLoad != null){ OnLevelLoad(); }
		}

	}//end class
}//End namespace
