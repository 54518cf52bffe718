using UnityEngine;

namespace PaperCraft {
	// The cursor that a gamepad moves over the screen, in screen pixels.
	public class VirtualCursor : MonoBehaviour {

		// Pixels per second at full tilt of the stick.
		public float speed = 500f;
		static Vector2 position;

		void Update(){
			position.x += Input.GetAxis("Horizontal") * speed * Time.deltaTime;
			position.y += Input.GetAxis("Vertical") * speed * Time.deltaTime;
		}

		public static Vector2 GetPosition(){
			return position;
		}

	}//end class
}//End namespace
