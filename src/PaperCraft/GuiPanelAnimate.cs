using UnityEngine;

namespace PaperCraft {
	// A callout panel of the HUD that opens and closes.
	public class GuiPanelAnimate : MonoBehaviour {

		// Whether the callout is open.
		public bool isExpanded;

	}//end class
}//End namespace
