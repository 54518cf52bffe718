using UnityEngine;

namespace PaperCraft {
	// A tile of the map.
	public class TileNode : MonoBehaviour {

		public enum TileType { Normal, Water }

		public TileType		tileType;
		// The unit standing on this tile, null while it is free.
		public GameObject	unit;

	}//end class
}//End namespace
