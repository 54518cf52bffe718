// Does the engine's part: builds the scenes, runs their frames and plays as a player would,
// printing after each step what the HUD and the game show.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PaperCraft;

// Stays null on the title screen, so Show prints only the music there, because a null object tests
// false.
GameController game = null;

Scene.Title();
Engine.Frame(0.1f);
Show("title screen");

// The team is chosen before Battle builds the GameController, whose Awake copies
// TeamController.teamSelected into playerTeam.
Object.FindObjectOfType<TeamController>().SelectTeam(1);
game = Scene.Battle();
// Scene's components get Awake and Start only inside a frame, so this frame runs before the HUD is
// read.
Engine.Frame(0.1f);
Gui gui = game.GetComponent<Gui>();
Show("battle, team " + game.playerTeam);

gui.SetBuyPanel(true);
Click("BuyPanel/UnitPanel_1");
Show("bought a soldier");

game.selectedUnit = GameObject.Find("soldier");
game.waypointVisible = true;
// The marker goes on Tile 2,0, which stands apart from the tiles round the command base; the
// WaypointButton click then moves the selected soldier onto it.
gui.ShowWaypointMarker(GameObject.Find("Tile 2,0").transform);
Engine.Frame(0.1f);
Click("WaypointButton");
Show("moved the soldier to " + game.selectedUnit.transform.position);

gui.SetNavalPanel(true);
Click("NavalPanel/UnitPanel_1");
Show("bought a ship");

gui.SetAirfieldPanel(true);
Click("AirfieldPanel/Callouts/CalloutPanel_1");
Show("bought an airstrike");

game.ChangeTurn();
Engine.Frame(0.1f);
Show("changed the turn to team " + game.currPlayerTurn);
// Three seconds outlast the banner's animationLength of 2, so the banner is gone by the next Show.
Engine.Frame(3);
Show("banner ended");

GameObject unit = GameObject.Find("Unit");
unit.GetComponent<SoundEffect>().PlaySoundOneShot("Shot");
unit.GetComponent<Text3D>().AnimateLabel("+50", 2);
Engine.Frame(0.1f);
Show("sound effect " + unit.GetComponent<AudioSource>().clip.name + (unit.GetComponent<AudioSource>().isPlaying ? " playing" : " silent") + ", label");
// Seven one-second frames after the 0.1 above make 7.1 seconds, the time after which the tests
// find the label hidden.
for(int i = 0; i < 7; i++){ Engine.Frame(1); }
Show("label ended");

Object.FindObjectOfType<Settings>().SetBgMusic(false);
Engine.Frame(0.1f);
Show("music off");

void Click(string path){
	GameObject.Find(path).GetComponent<Button>().Click();
	// A frame after each click lets the HUD update before Show reads it.
	Engine.Frame(0.1f);
}

void Show(string step){
	AudioSource music = Object.FindObjectOfType<SoundController>().GetComponent<AudioSource>();
	string line = string.Format("{0}: music {1} {2}", step, music.clip.name, music.isPlaying ? "playing" : "stopped");
	if(game){
		Gui hud = game.GetComponent<Gui>();
		Text label = GameObject.Find("Unit").GetComponent<Text3D>().labelText;
		line += string.Format("; money {0}, army {1}, arrows lit {2}, airstrikes {3}, banner {4}, label \"{5}\" {6}",
			hud.moneyText.text, hud.textUnitCount.text, hud.turnArrows.Count(a => a.enabled),
			hud.airfieldButtons["jet"].transform.FindChild("Text").GetComponent<Text>().text,
			hud.TextFxTurnBlue || hud.TextFxTurnYellow ? "shown" : "none", label.text, label.enabled ? "shown" : "hidden");
	}
	System.Console.WriteLine(line);
}
