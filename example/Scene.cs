// Builds the game's scenes as objects, in place of the engine's scene files.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TextFx;
using PaperCraft;

public static class Scene {

	public static void Title(){
		// LoadLevel first destroys every root object not marked to be kept, so the new scene's
		// objects must be made after it, never before.
		Application.LoadLevel("TitleScreen");
		GameObject scene = new GameObject("TitleScreen");
		scene.AddComponent<SceneController>();
		scene.AddComponent<Settings>();
		// Title makes a music object and a team object on every call; the tests expect only one
		// SoundController to be left after a second Title.
		new GameObject("Music").AddComponent<SoundController>();
		new GameObject("Team").AddComponent<TeamController>();
	}

	// The battle: the HUD on its canvas, the game, three bases with the tiles around them, and a
	// unit standing on a tile of its own.
	public static GameController Battle(){
		// Battle makes no music or team object: callers that need them load Title first, and the
		// tests expect the music object to survive this load.
		Application.LoadLevel("Scene0");
		GameObject scene = new GameObject("Scene0");
		scene.AddComponent<SceneController>();
		scene.AddComponent<Settings>();
		scene.AddComponent<EventSystem>();
		scene.AddComponent<VirtualCursor>();
		// At 100 pixels per unit with the camera at the origin, world (2, 2) maps to screen (200,
		// 200).
		Add<Camera>("Camera", null).transform.position = new Vector3(0, 0, -10);

		// The names and parents below are the paths that the program and the tests look up, such
		// as BuyPanel/UnitPanel_1.
		Canvas overlay = Add<Canvas>("Canvas", null);
		overlay.renderMode = RenderMode.ScreenSpaceOverlay;
		Transform canvas = overlay.transform;
		Add<Text>("UnitCount", canvas);
		Add<Text>("TextMoney", canvas);
		Add<Button>("WaypointButton", canvas).gameObject.AddComponent<Image>();
		Transform attack = Child("AttackPanel", canvas);
		Transform heal = Child("HealPanel", canvas);
		Transform buy = Child("BuyPanel", canvas);
		// Each pass adds one of three attack buttons, heal buttons, turn arrows and animated buy
		// callouts.
		for(int i = 1; i <= 3; i++){
			Add<Button>("AttackButton_" + i, attack);
			Add<Button>("HealButton_" + i, heal);
			Add<Image>("TurnArrow_" + i, canvas);
			Add<Button>("UnitPanel_" + i, buy).gameObject.AddComponent<GuiPanelAnimate>();
		}
		Add<Button>("BuySoldier", buy);
		Add<Button>("BuyTank", buy);
		Add<Button>("BuyHelicopter", buy);
		Transform naval = Child("NavalPanel", canvas);
		Add<Button>("BuyShip_1", naval);
		Add<Button>("UnitPanel_1", naval);
		Transform airfield = Child("AirfieldPanel", canvas);
		Add<Button>("ButtonAirstrike", airfield);
		Add<Text>("Text", Child("BuyAirstrike", airfield));
		Add<Button>("CalloutPanel_1", Child("Callouts", airfield));

		GameObject controller = new GameObject("GameController");
		GameController game = controller.AddComponent<GameController>();
		Gui gui = controller.AddComponent<Gui>();
		game.audioLoader = controller.AddComponent<AudioLoader>();
		gui.TextFxTurnBluePre = Banner("TurnBlue");
		gui.TextFxTurnYellowPre = Banner("TurnYellow");
		gui.TextFxWinBluePre = Banner("WinBlue");
		gui.TextFxWinYellowPre = Banner("WinYellow");

		game.myCommandBase = Child("CommandBase", null).gameObject;
		game.myNavalYard = Child("NavalYard", null).gameObject;
		game.myNavalYard.transform.position = new Vector3(5, 0, 0);
		game.myAirBase = Child("AirBase", null).gameObject;
		game.myAirBase.transform.position = new Vector3(-5, 0, 0);
		// Eight Normal tiles ring the command base at the origin and eight Water tiles ring the
		// naval yard at (5, 0); the centres are skipped where the bases stand, and the air base
		// gets no tiles.
		for(int x = -1; x <= 1; x++){
			for(int y = -1; y <= 1; y++){
				if(x != 0 || y != 0){
					Tile(x, y, TileNode.TileType.Normal);
					Tile(x + 5, y, TileNode.TileType.Water);
				}
			}
		}
		// Tile 2,0 is 2 units from the command base, beyond the 1.5 that buying reaches, so it
		// stays free as a waypoint target.
		Tile(2, 0, TileNode.TileType.Normal);

		GameObject unit = Child("Unit", null).gameObject;
		unit.transform.position = new Vector3(2, 2, 0);
		// The tile is told which unit stands on it, so that a move can clear it.
		Tile(2, 2, TileNode.TileType.Normal).unit = unit;
		unit.AddComponent<SoundEffect>();
		// The label is handed to Text3D as labelPrefab; its CanvasGroup carries the alpha that the
		// tests watch fade.
		Text label = Add<Text>("Label", null);
		label.gameObject.AddComponent<CanvasGroup>();
		unit.AddComponent<Text3D>().labelPrefab = label.rectTransform;
		return game;
	}

	static Transform Child(string name, Transform parent){
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go.transform;
	}

	static T Add<T>(string name, Transform parent) where T : Component, new(){
		return Child(name, parent).gameObject.AddComponent<T>();
	}

	static RectTransform Banner(string name){
		return Add<TextFxUGUI>(name, null).transform as RectTransform;
	}

	static TileNode Tile(float x, float y, TileNode.TileType type){
		TileNode tile = Add<TileNode>(string.Format("Tile {0},{1}", x, y), null);
		tile.transform.position = new Vector3(x, y, 0);
		tile.tileType = type;
		return tile;
	}
}
