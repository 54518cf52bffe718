using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TextFx;
using PaperCraft;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the game's scripts, run through the example's scenes and the engine stand-in's frames.
public class GameTests {
	GameController game;
	Gui gui;

	public GameTests(){
		// xUnit builds a new instance for each test, so each test begins with no objects and the
		// time at zero.
		Engine.Reset();
	}

	void Battle(){
		game = Scene.Battle();
		Engine.Frame(0.1f);
		gui = game.GetComponent<Gui>();
	}

	static void Click(string path){
		// No frame runs after the click, so the asserts see the state that the listeners left.
		GameObject.Find(path).GetComponent<Button>().Click();
	}

	static TileNode TileOf(GameObject unit){
		// Single throws unless exactly one tile names the unit, which also checks that a move
		// freed the old tile.
		return Object.FindObjectsOfType(typeof(TileNode)).Cast<TileNode>().Single(t => t.unit == unit);
	}

	static TileNode Tile(string name){
		return GameObject.Find(name).GetComponent<TileNode>();
	}

	[Fact]
	public void WaypointMarkerMovesTheSelectedUnitOntoItsTile(){
		Battle();
		GameObject unit = GameObject.Find("Unit");
		TileNode tile = Tile("Tile 2,0");
		game.selectedUnit = unit;
		game.waypointVisible = true;
		gui.ShowWaypointMarker(tile.transform);
		Engine.Frame(0.1f);
		Assert.True(gui.waypointButtonImg.enabled);
		// Tile 2,0 is at screen y 0 with the camera at the origin, so the marker stands at y 36.
		Assert.Equal(Camera.main.WorldToScreenPoint(tile.transform.position).y + 36, gui.waypointTransform.position.y);

		Click("WaypointButton");
		Assert.Equal(2f, unit.transform.position.x);
		Assert.Equal(0f, unit.transform.position.y);
		Assert.Same(unit, tile.unit);
		Assert.False(Tile("Tile 2,2").unit);
		// One of the three moves is spent, and the number of lit turn arrows follows the moves
		// left.
		Assert.Equal(2, game.moves);
		Assert.Equal(2, gui.turnArrows.Count(a => a.enabled));
	}

	[Fact]
	public void WaypointLeavesTheUnitOnAnOccupiedTileOrWithNoMoveLeft_AndHidesWithNoMarker(){
		Battle();
		GameObject unit = GameObject.Find("Unit");
		game.selectedUnit = unit;
		// A placeholder occupant makes the tile taken, so the move is refused and all 3 moves
		// remain.
		Tile("Tile 1,0").unit = new GameObject("other");
		gui.ShowWaypointMarker(Tile("Tile 1,0").transform);
		Click("WaypointButton");
		Assert.Equal(2f, unit.transform.position.x);
		Assert.Equal(3, game.moves);

		game.moves = 0;
		gui.ShowWaypointMarker(Tile("Tile 0,1").transform);
		Click("WaypointButton");
		Assert.Equal(2f, unit.transform.position.x);
		// A refused move leaves the node selected; calling ShowWaypointMarker with no tile clears
		// it after a frame.
		Assert.True(game.nodeSelected);

		gui.ShowWaypointMarker();
		Engine.Frame(0.1f);
		Assert.False(gui.waypointButtonImg.enabled);
		Assert.False(game.nodeSelected);
	}

	[Fact]
	public void SoldierCalloutBuysASoldierOnANormalTileNextToTheBase(){
		Battle();
		int money = game.moneyPlayer[game.playerTeam];
		gui.SetBuyPanel(true);
		Click("BuyPanel/UnitPanel_1");
		// The starting 1500 less the soldier's 100 shows as 1400.
		Assert.Equal((money - game.unitCost["soldier"]).ToString(), gui.moneyText.text);
		Assert.Equal("1/5", gui.textUnitCount.text);
		TileNode tile = TileOf(GameObject.Find("soldier"));
		Assert.Equal(TileNode.TileType.Normal, tile.tileType);
		Assert.True(Vector3.Distance(tile.transform.position, game.myCommandBase.transform.position) <= 1.5f);
	}

	[Fact]
	public void BuyCalloutsCloseWhenMoneyIsShortNoNormalTileIsFreeOrTheArmyIsFull(){
		Battle();
		Button soldier = gui.buyButtonsUnitsButtons["soldier"];
		int money = game.moneyPlayer[game.playerTeam];
		// At 99, one short of the price, the callout is disabled; SetBuyPanel rechecks on every
		// call, so restoring the money enables it again.
		game.moneyPlayer[game.playerTeam] = game.unitCost["soldier"] - 1;
		gui.SetBuyPanel(true);
		Assert.False(soldier.interactable);
		game.moneyPlayer[game.playerTeam] = money;
		gui.SetBuyPanel(true);
		Assert.True(soldier.interactable);

		// Moved to (20, 20), the base has no tile within 1.5, so the callout is disabled even
		// though the money suffices.
		game.myCommandBase.transform.position = new Vector3(20, 20, 0);
		gui.SetBuyPanel(true);
		Assert.False(soldier.interactable);
		game.myCommandBase.transform.position = Vector3.zero;
		gui.SetBuyPanel(true);

		gui.SetNavalPanel(true);
		Button ship = gui.buyButtonsNavalButtons["ship"];
		// Four soldiers and a ship make five units for 700 of the 1500, which leaves money and
		// free tiles, so the full army is what disables both buttons.
		for(int i = 0; i < 4; i++){ soldier.Click(); }
		ship.Click();
		Assert.Equal("5/5", gui.textUnitCount.text);
		Assert.False(soldier.interactable);
		Assert.False(ship.interactable);
	}

	[Fact]
	public void ShipStandsOnWaterByTheYard_AndCannotBeBoughtWithoutFreeWater(){
		Battle();
		gui.SetNavalPanel(true);
		Click("NavalPanel/UnitPanel_1");
		TileNode tile = TileOf(GameObject.Find("ship"));
		Assert.Equal(TileNode.TileType.Water, tile.tileType);
		Assert.True(Vector3.Distance(tile.transform.position, game.myNavalYard.transform.position) <= 1.5f);

		foreach(TileNode water in Object.FindObjectsOfType(typeof(TileNode)).Cast<TileNode>().Where(t => t.tileType == TileNode.TileType.Water)){
			// The GameController's own object is set as the occupant of every water tile.
			water.unit = game.gameObject;
		}
		gui.SetNavalPanel(true);
		Assert.False(GameObject.Find("NavalPanel/UnitPanel_1").GetComponent<Button>().interactable);
	}

	[Fact]
	public void AirfieldCalloutBuysOneJetAirstrikeWhateverTheOrderOfPrices(){
		Battle();
		// Rebuilding unitCost in reverse order checks that the airstrike callout picks the jet by
		// its key and not by its position.
		game.unitCost = game.unitCost.Reverse().ToDictionary(p => p.Key, p => p.Value);
		gui.SetAirfieldPanel(true);
		Assert.False(gui.buttonAirstrikeButton.interactable);
		Click("AirfieldPanel/Callouts/CalloutPanel_1");
		Assert.Equal(1, game.airStrike[game.playerTeam]);
		Assert.Equal("X1", GameObject.Find("AirfieldPanel/BuyAirstrike/Text").GetComponent<Text>().text);
		Assert.True(gui.buttonAirstrikeButton.interactable);

		// With a move spent, the airstrike button is off again even though one airstrike is in
		// stock.
		game.moves = 2;
		gui.SetAirfieldPanel(true);
		Assert.False(gui.buttonAirstrikeButton.interactable);
	}

	// Puts the virtual cursor on a screen point by the gamepad's axes, in one frame.
	static void MoveCursorTo(float x, float y){
		float speed = Object.FindObjectOfType<VirtualCursor>().speed;
		// In a one-second frame the cursor moves axis times speed pixels, so axis = distance /
		// speed lands it exactly; for example, 200 pixels at speed 500 needs 0.4.
		Input.axes["Horizontal"] = (x - VirtualCursor.GetPosition().x) / speed;
		Input.axes["Vertical"] = (y - VirtualCursor.GetPosition().y) / speed;
		Engine.Frame(1);
		Input.axes.Clear();
	}

	[Fact]
	public void GamepadCursorSelectsTheSlotItIsOn(){
		Battle();
		EventSystem events = Object.FindObjectOfType<EventSystem>();
		gui.attackTarget = GameObject.Find("Unit").transform;
		Vector3 target = Camera.main.WorldToScreenPoint(gui.attackTarget.position);
		events.SetSelectedGameObject(gui.attackButtonObj[2]);
		// With no gamepad listed, the cursor does not change the selection.
		MoveCursorTo(target.x - 32, target.y + 32);
		Assert.Same(gui.attackButtonObj[2], events.currentSelectedGameObject);

		// Once a gamepad is listed, the next frame selects the first attack slot, and from then on
		// the cursor decides the selection, here none at 500 pixels off.
		Input.joystickNames = new[] { "gamepad" };
		Engine.Frame(0.1f);
		Assert.Same(gui.attackButtonObj[0], events.currentSelectedGameObject);
		MoveCursorTo(target.x + 500, target.y + 32);
		Assert.Null(events.currentSelectedGameObject);

		gui.attackTarget = null;
		gui.SetBuyPanel(true);
		Vector3 at = Camera.main.WorldToScreenPoint(game.myCommandBase.transform.position);
		// A point at the first buy callout: nothing is selected while the callout is closed, and
		// it is selected once isExpanded is set.
		MoveCursorTo(at.x - 75 + 80, at.y - 60);
		Assert.Null(events.currentSelectedGameObject);
		GameObject callout = GameObject.Find("BuyPanel/UnitPanel_1");
		callout.GetComponent<GuiPanelAnimate>().isExpanded = true;
		Engine.Frame(0.1f);
		Assert.Same(callout, events.currentSelectedGameObject);
	}

	[Fact]
	public void ChangeTurnPassesTheTurnWithABannerThatGoesWhenItsAnimationEnds(){
		Battle();
		game.moves = 1;
		// ChangeTurn restores 3 moves from 1, so all three arrows light again.
		game.ChangeTurn();
		Assert.Equal(1, game.currPlayerTurn);
		Assert.Equal(3, gui.turnArrows.Count(a => a.enabled));
		RectTransform banner = gui.TextFxTurnYellow;
		Assert.Same(gui.canvas.transform, banner.parent);
		Engine.Frame(1);
		Assert.True(banner);
		// Three seconds after the banner started, its two-second animation has ended and the
		// banner object is destroyed, so it tests false.
		Engine.Frame(banner.GetComponent<TextFxUGUI>().animationLength);
		Assert.False(banner);

		gui.SetTextFx("", "win blue");
		RectTransform win = gui.TextFxWinBlue;
		// A second win call keeps the same banner instead of making another.
		gui.SetTextFx("", "win blue");
		Assert.Same(win, gui.TextFxWinBlue);
	}

	[Fact]
	public void MusicFollowsTheScenesAndTheSetting(){
		Scene.Title();
		Engine.Frame(0.1f);
		AudioSource music = Object.FindObjectOfType<SoundController>().GetComponent<AudioSource>();
		Assert.Equal("PaperCraftDown", music.clip.name);
		Assert.True(music.isPlaying && music.loop);
		Scene.Title();
		Engine.Frame(0.1f);
		Assert.Single(Object.FindObjectsOfType(typeof(SoundController)));

		Scene.Battle();
		Engine.Frame(0.1f);
		Assert.Equal("PaperCraftWar", music.clip.name);
		Application.LoadLevel("Credits");
		new GameObject("Credits").AddComponent<SceneController>();
		Engine.Frame(0.1f);
		Assert.Equal("PaperCraftWar", music.clip.name);
		Assert.True(music.isPlaying);

		Application.LoadLevel("SceneStats");
		new GameObject("SceneStats").AddComponent<SceneController>();
		Engine.Frame(0.1f);
		Assert.Equal("Victory", music.clip.name);
		// The victory clip does not loop, so it stops after its length.
		Engine.Frame(music.clip.length);
		Assert.False(music.isPlaying);

		Scene.Battle();
		Engine.Frame(0.1f);
		Settings settings = Object.FindObjectOfType<Settings>();
		settings.SetBgMusic(false);
		Assert.False(music.isPlaying);
		// The off setting holds across a new battle, and turning it on restarts the music at once.
		Scene.Battle();
		Engine.Frame(0.1f);
		Assert.False(music.isPlaying);
		Object.FindObjectOfType<Settings>().SetBgMusic(true);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void SoundEffectsPlayTheClipsThatAudioLoaderLoaded(){
		Battle();
		SoundEffect effect = GameObject.Find("Unit").GetComponent<SoundEffect>();
		AudioSource source = effect.GetComponent<AudioSource>();
		effect.PlaySoundOneShot("Missing");
		// An unknown clip name leaves the source without a clip.
		Assert.Null(source.clip);
		effect.PlaySoundOneShot("Shot");
		Assert.Equal("Shot", source.clip.name);
		Assert.True(source.isPlaying);

		effect.StopSound();
		Object.FindObjectOfType<Settings>().SetSoundEffects(false);
		effect.PlaySoundOneShot("Explosion");
		Assert.Equal("Explosion", source.clip.name);
		// With effects off, the clip is still set but not played.
		Assert.False(source.isPlaying);

		Object.FindObjectOfType<Settings>().SetSoundEffects(true);
		effect.SetSound("Shot").SetLoop(true).PlaySound();
		Assert.Equal("Shot", source.clip.name);
		Assert.True(source.isPlaying && source.loop);
		effect.StopSound();
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void ChosenTeamOutlivesTheLoadOfTheBattle(){
		Scene.Title();
		Engine.Frame(0.1f);
		Object.FindObjectOfType<TeamController>().SelectTeam(0);
		// The last of the two choices is the one that the battle reads.
		Object.FindObjectOfType<TeamController>().SelectTeam(1);
		Battle();
		Assert.Equal(1, Object.FindObjectOfType<TeamController>().team);
		Assert.Equal(1, game.playerTeam);
	}

	[Fact]
	public void FloatingLabelRisesWithTheUnitFadesAndHides(){
		Battle();
		Text3D label = GameObject.Find("Unit").GetComponent<Text3D>();
		label.AnimateLabel("+50", 2);
		Assert.Equal("+50", label.labelText.text);
		Assert.True(label.labelText.enabled);
		Assert.Equal(Camera.main.WorldToScreenPoint(label.transform.position).y, label.labelText.transform.position.y);

		label.transform.position = new Vector3(3, 2, 0);
		Engine.Frame(1);
		// The label follows the moved unit: x 3 at 100 pixels per unit gives 300.
		Assert.Equal(300f, label.labelText.transform.position.x);
		CanvasGroup group = label.labelText.GetComponent<CanvasGroup>();
		Engine.Frame(2);
		Assert.Equal(1f, group.alpha);
		Engine.Frame(1);
		Engine.Frame(0.1f);
		// The fade begins between 3 and 4.1 seconds after AnimateLabel, and the label is hidden by
		// 7.1 seconds.
		Assert.True(group.alpha < 1);
		Assert.True(label.labelText.enabled);
		Engine.Frame(3);
		Assert.False(label.labelText.enabled);
	}
}
