/*
 * Keeps the battle's state: whose turn it is, the moves left, each team's money, airstrikes and
 * army, and which tile holds each unit. Its Event methods take a base and a tile type, or a
 * clicked tile, change that state and write the results back into the Gui found on the same object
 * in Awake, so both components must share one object. Buying puts a new object on a free tile of
 * the asked type within 1.5 units of a base, and moving clears the unit from every tile before it
 * claims the new one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PaperCraft {
	// The rules of the battle: turns, moves, money and the armies of the two teams (0 blue, 1 yellow).
	public class GameController : MonoBehaviour {

		public AudioLoader	audioLoader;
		public GameObject	myCommandBase;
		public GameObject	myNavalYard;
		public GameObject	myAirBase;
		// The unit that the waypoint marker moves.
		public GameObject	selectedUnit;

		public bool		waypointVisible;
		public bool		nodeSelected;
		public bool		useTurns = true;
		public int		moves = 3;
		public int		currPlayerTurn;
		public int		playerTeam;

		public int[]	moneyPlayer = { 1500, 1500 };
		public int[]	airStrike = { 0, 0 };
		public Dictionary<string, int> unitCost = new Dictionary<string, int>(){
			{"soldier",		100},
			{"tank",		150},
			{"helicopter",	250},
			{"ship",		300},
			{"jet",			400},
		};

		private List<GameObject>[] army = { new List<GameObject>(), new List<GameObject>() };
		private Gui gui;

		void Awake(){
			gui = GetComponent<Gui>();
			playerTeam = TeamController.teamSelected;
		}

		public void ChangeTurn(){
			// Flips 0 to 1 and 1 to 0; any other starting value would leave the two-team range.
			currPlayerTurn = 1 - currPlayerTurn;
			moves = 3;
			gui.SetTurnArrows();
			gui.SetTextFx("", currPlayerTurn == 0 ? "turn blue" : "turn yellow");
		}

		public void MoveToNodeClickedEvent(TileNode node){
			// A refused move spends nothing: no unit is selected, the tile is taken or no move is
			// left.
			if(!selectedUnit || node.unit || moves < 1){ return; }

			// Clearing every tile that names the unit keeps it on at most one tile.
			foreach(TileNode tile in FindObjectsOfType(typeof(TileNode))){
				if(tile.unit == selectedUnit){ tile.unit = null; }
			}
			selectedUnit.transform.position = node.transform.position;
			node.unit = selectedUnit;
			moves--;
			gui.SetTurnArrows();
		}

		public bool BuyButtonEnabledStateEvent(GameObject _base, TileNode.TileType _type){
			return FreeTile(_base, _type);
		}

		public void BuyButtonClickEvent(string _unit, GameObject _base, TileNode.TileType _type, System.Action<string, string> _callback){
			TileNode tile = FreeTile(_base, _type);
			// The price may equal the money: with exactly 100 a soldier is still bought, leaving
			// 0.
			if(!tile || unitCost[_unit] > moneyPlayer[playerTeam]){ return; }

			moneyPlayer[playerTeam] -= unitCost[_unit];
			// The unit's art is missing: it stands as a blank placeholder object.
			GameObject unit = new GameObject(_unit);
			unit.transform.position = tile.transform.position;
			tile.unit = unit;
			army[playerTeam].Add(unit);

			gui.moneyText.text = moneyPlayer[playerTeam].ToString();
			gui.SetArmyCount(CheckAllUnitsCount(playerTeam));
			_callback("unit", _unit);
		}

		public int CheckAllUnitsCount(int _team){
			// Destroyed units test false and are dropped before counting.
			army[_team].RemoveAll(unit => !unit);
			return army[_team].Count;
		}

		public void BuyAirStrikeButtonClickEvent(string _unit, int _team, System.Action<string, string> _callback){
			if(unitCost[_unit] > moneyPlayer[_team]){ return; }

			moneyPlayer[_team] -= unitCost[_unit];
			airStrike[_team]++;
			gui.moneyText.text = moneyPlayer[_team].ToString();
			_callback("airstrike", _unit);
		}

		// A free tile of that type next to the base, or null.
		TileNode FreeTile(GameObject _base, TileNode.TileType _type){
			foreach(TileNode tile in FindObjectsOfType(typeof(TileNode))){
				// A distance of 1.5 reaches all eight neighbours (a diagonal is about 1.41) but
				// not a tile two steps away (2.0); the first match in FindObjectsOfType order
				// wins.
				if(tile.tileType == _type && !tile.unit && Vector3.Distance(tile.transform.position, _base.transform.position) <= 1.5f){
					return tile;
				}
			}
			return null;
		}

	}//end class
}//End namespace
