// Small working replacement for the TextFx text animation library, not the library: it keeps the
// animation's time; the text is not drawn.
using UnityEngine;

namespace TextFx {
	public class TextFxUGUI : MonoBehaviour {
		// The animation's length, in seconds.
		public float animationLength = 2;
		internal float playingUntil;

		// Made for this instance, so that a clone never shares its prefab's manager.
		public TextFxAnimationManager AnimationManager { get { return new TextFxAnimationManager(this); } }
	}

	public class TextFxAnimationManager {
		readonly TextFxUGUI owner;

		public TextFxAnimationManager(TextFxUGUI owner) { this.owner = owner; }

		public bool Playing { get { return Time.time < owner.playingUntil; } }
		public void SetEndState() { owner.playingUntil = 0; }
		public void PlayAnimation(float delay, int index) { owner.playingUntil = Time.time + delay + owner.animationLength; }
	}
}
