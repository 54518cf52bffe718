/*
 * Runs the battle HUD. It places screen-space panels over world objects and keeps the buy buttons
 * in step with the GameController on the same GameObject. Awake picks the overlay canvas. Start
 * finds the scene's UI objects by name and then hides the panels. OnGUI runs on every GUI event:
 * it draws the "Turns" window, projects the waypoint node, the attack and heal targets and the
 * three bases to screen space, and moves each panel there. When a joystick is present, it also
 * selects the button under the virtual cursor. The game shows panels through the Set*Panel
 * methods, and purchases come back through OnBuyEvent, which refreshes button state from money,
 * costs and the unit count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TextFx;

namespace PaperCraft
{
	public class Gui : MonoBehaviour {

		private EventSystem eventSystem;

		private GameController game;

		public Canvas canvas;
		public GUIStyle styleGameOver;
		public Transform waypointNode;
		public Transform attackTarget;
		public Transform healTarget;
		/// <summary>
		/// Initial position and size of the IMGUI "Turns" window; OnGUI stores the rect returned by
		/// GUILayout.Window back here, so a dragged window stays where it was left.
		/// </summary>
		private Rect winRect = new Rect(10, 65, 120, 50);

		public RectTransform waypointTransform;
		public RectTransform attackTransform;
		public RectTransform buyTransform;
		public RectTransform healTransform;
		public RectTransform navalTransform;
		public RectTransform airfieldTransform;

		public Button[] attackButton;
		public Button[] healButton;
		public Button waypointButton;
		
		public GameObject[] attackButtonObj;
		public GameObject[] healButtonObj;
		public GameObject waypointButtonObj;
		public GameObject attackPanelObj;
		public GameObject airfieldPanelObj;
		public GameObject healPanelObj;
		public GameObject buyPanelObj;
		public GameObject navalPanelObj;
		public GameObject buttonAirstrikeObj;
		public Button buttonAirstrikeButton;
		/// <summary>
		/// Keys are unit type names; the Set*Buttons methods walk game.unitCost keys and act only
		/// on keys present in both the button and panel dictionaries of a group.
		/// </summary>
		public Dictionary<string, GameObject> buyButtons;
		public Dictionary<string, GameObject> buyButtonsUnitsPanels;
		public Dictionary<string, Button> buyButtonsUnitsButtons;
		public Dictionary<string, GameObject> navalButtons;
		public Dictionary<string, GameObject> buyButtonsNavalPanels;
		public Dictionary<string, Button> buyButtonsNavalButtons;
		public Dictionary<string, GameObject> airfieldButtons;
		public Dictionary<string, GameObject> buyButtonsAirfieldPanels;
		public Dictionary<string, Button> buyButtonsAirfieldButtons;
		public Image waypointButtonImg;
		public Image[] turnArrows;
		public Text moneyText;

		/// <summary>
		/// Scratch rect that OnGUI rebuilds for each panel it positions; only its x and y are used
		/// to place the panel.
		/// </summary>
		private Rect rectWaypoint;
		private Rect rectMarker;

		public Text textUnitCount;

		/// <summary>
		/// The *Pre fields are the prefabs; the fields without the suffix hold the copy most
		/// recently spawned by SetTextFx.
		/// </summary>
		public RectTransform TextFxTurnBluePre;
		public RectTransform TextFxTurnYellowPre;
		public RectTransform TextFxWinBluePre;
		public RectTransform TextFxWinYellowPre;
		public RectTransform TextFxTurnBlue;
		public RectTransform TextFxTurnYellow;
		public RectTransform TextFxWinBlue;
		public RectTransform TextFxWinYellow;

		void Awake(){
			// Each enabled, active screen-space overlay canvas overwrites the field, so the last
			// one found is kept, and every canvas that fails the test logs its own error.
			Canvas[] l_Canvas = (Canvas[])FindObjectsOfType (typeof(Canvas));
			if (l_Canvas.Length == 0) {
				Debug.LogError ("There is no Canvas in the scene or Canvas GameObject isn't active, please create one - GameObject->UI->Canvas or activate existing");
			}
			for (int i = 0; i < l_Canvas.Length; i++) {
				if (l_Canvas[i].enabled && l_Canvas[i].gameObject.activeSelf && l_Canvas[i].renderMode == RenderMode.ScreenSpaceOverlay) {
					canvas = l_Canvas[i];
				}else{
					Debug.LogError ("There is no Canvas with RenderMode: ScreenSpace - Overlay in the scene or it's disabled, please create one - GameObject->UI->Canvas or enable existing");
				}
			}
		}

		// Use this for initialization
		void Start () 
		{
			// Everything below depends on GameController being on this same GameObject.
			game = gameObject.GetComponent<GameController>();

			eventSystem = GameObject.FindObjectOfType<EventSystem> ();

			// GameObject.Find returns only active objects, so every panel and button must still be
			// active when these lookups run.
			textUnitCount = GameObject.Find ("UnitCount").GetComponent<Text> ();


			waypointButtonObj = GameObject.Find ("WaypointButton");
			attackPanelObj = GameObject.Find ("AttackPanel");
			healPanelObj = GameObject.Find ("HealPanel");
			// Index order matters: OnGUI maps slots 0, 1 and 2 to cursor cells 64 px left of, on,
			// and 64 px right of the target's screen position.
			healButtonObj = new GameObject[]{ 
				GameObject.Find ("HealPanel/HealButton_1"),
				GameObject.Find ("HealPanel/HealButton_2"),
				GameObject.Find ("HealPanel/HealButton_3"),
			};

			healTransform = healPanelObj.GetComponent<RectTransform> ();
			healButton = new Button[]{ 
				healButtonObj [0].GetComponent<Button> (),
				healButtonObj [1].GetComponent<Button> (),
				healButtonObj [2].GetComponent<Button> ()
			};

			attackButtonObj = new GameObject[]{ 
				GameObject.Find ("AttackPanel/AttackButton_1"),
				GameObject.Find ("AttackPanel/AttackButton_2"),
				GameObject.Find ("AttackPanel/AttackButton_3"),
			};
				
			attackTransform = attackPanelObj.GetComponent<RectTransform> ();
			attackButton = new Button[]{ 
				attackButtonObj[0].GetComponent<Button>(),
				attackButtonObj[1].GetComponent<Button>(),
				attackButtonObj[2].GetComponent<Button>()
			};

			turnArrows = new Image[]{ 
				GameObject.Find("TurnArrow_1").GetComponent<Image>(),
				GameObject.Find("TurnArrow_2").GetComponent<Image>(),
				GameObject.Find("TurnArrow_3").GetComponent<Image>()
			};

			moneyText = GameObject.Find ("TextMoney").GetComponent<Text>();

			waypointButtonImg = waypointButtonObj.GetComponent<Image> ();
			waypointTransform = waypointButtonObj.GetComponent<RectTransform> ();
			waypointButton = waypointButtonObj.GetComponent<Button> ();
			// Clicking the floating waypoint button asks the game to move to that node.
			waypointButton.onClick.AddListener (delegate {
				WaypointMarkerEvent();
			});

			buyPanelObj = GameObject.Find ("BuyPanel");
			navalPanelObj = GameObject.Find ("NavalPanel");
			airfieldPanelObj = GameObject.Find ("AirfieldPanel");
			buttonAirstrikeObj = GameObject.Find ("AirfieldPanel/ButtonAirstrike");
			// The naval, buy and airfield panels and the airstrike button may be absent from a
			// scene, so their components are read only when the lookup succeeded.
			if (buttonAirstrikeObj) {
				buttonAirstrikeButton = buttonAirstrikeObj.GetComponent<Button> ();
			}
			if (navalPanelObj) {
				navalTransform = navalPanelObj.GetComponent<RectTransform> ();
			}
			if (buyPanelObj) {
				buyTransform = buyPanelObj.GetComponent<RectTransform> ();
			}
			if (airfieldPanelObj) {
				airfieldTransform = airfieldPanelObj.GetComponent<RectTransform> ();
			}
			
			buyButtons = new Dictionary<string, GameObject> () {
				{"soldier",     GameObject.Find("BuyPanel/BuySoldier")},
				{"tank",      GameObject.Find("BuyPanel/BuyTank")},
				{"helicopter",   GameObject.Find("BuyPanel/BuyHelicopter")},
			};

			buyButtonsUnitsPanels = new Dictionary<string, GameObject> () {
				{"soldier",     GameObject.Find("BuyPanel/UnitPanel_1")},
				{"tank",      GameObject.Find("BuyPanel/UnitPanel_2")},
				{"helicopter",   GameObject.Find("BuyPanel/UnitPanel_3")},
			};

			buyButtonsUnitsButtons = new Dictionary<string, Button>();

			// A key gets an entry only if its panel object carries a Button; OnGUI and
			// SetBuyButtons index these entries by key.
			foreach (KeyValuePair<string, GameObject> pair in buyButtonsUnitsPanels) 
			{
				if(pair.Value.GetComponent<Button>()){
					buyButtonsUnitsButtons.Add(pair.Key, pair.Value.GetComponent<Button>());
				}
			}
			
			navalButtons = new Dictionary<string, GameObject> () {
				{"ship",     GameObject.Find("NavalPanel/BuyShip_1")},
			};
			
			buyButtonsNavalPanels = new Dictionary<string, GameObject> () {
				{"ship",     GameObject.Find("NavalPanel/UnitPanel_1")},
			};
			
			buyButtonsNavalButtons = new Dictionary<string, Button>();
			
			foreach (KeyValuePair<string, GameObject> pair in buyButtonsNavalPanels) 
			{
				if(pair.Value.GetComponent<Button>()){
					buyButtonsNavalButtons.Add(pair.Key, pair.Value.GetComponent<Button>());
				}
			}
			
			// When there is no airfield panel, the airfield dictionaries stay null and every later
			// airfield path is skipped by the same check.
			if (airfieldPanelObj) {
				airfieldButtons = new Dictionary<string, GameObject> () {
					{ "jet" ,   GameObject.Find ("AirfieldPanel/BuyAirstrike") },
				};
				
				buyButtonsAirfieldPanels = new Dictionary<string, GameObject> () {
					{ "jet", GameObject.Find ("AirfieldPanel/Callouts/CalloutPanel_1") },
				};
				
				if (buyButtonsAirfieldPanels.Count > 0) 
				{
					buyButtonsAirfieldButtons = new Dictionary<string, Button> ();

					foreach (KeyValuePair<string, GameObject> pair in buyButtonsAirfieldPanels) 
					{
						if (pair.Value.GetComponent<Button> ()) {
							buyButtonsAirfieldButtons.Add (pair.Key, pair.Value.GetComponent<Button> ());
						}
					}
				}
			}

			// Panels are hidden only after all lookups above, because the Find calls would return
			// null for children of an already inactive panel.
			if(buyPanelObj) buyPanelObj.SetActive(false);
			if(navalPanelObj) navalPanelObj.SetActive(false);
			if(airfieldPanelObj) airfieldPanelObj.SetActive(false);
			if(healPanelObj) healPanelObj.SetActive(false);
			if(attackPanelObj) attackPanelObj.SetActive(false);
		}
		
		/// <summary>
		/// The blocks run in a fixed order, and each one that is active may call
		/// SetSelectedGameObject, so a later panel's choice replaces an earlier one's within the
		/// same call.
		/// </summary>
		void OnGUI () 
		{
			winRect = GUILayout.Window(0, winRect, TheWindow, "Turns");
			if(waypointNode){
				waypointButtonImg.enabled = true;
				Vector3 screenPos = Camera.main.WorldToScreenPoint (waypointNode.position);
				// The button sits 36 px above the node's projected point. For a node projected to
				// (400,300), the button goes to (400,336), while the cursor test covers x 400–464,
				// y 300–364 around the node itself.
				rectWaypoint = new Rect (screenPos.x, screenPos.y + 36, 64, 64);
				if(waypointButton && game.waypointVisible){			
					waypointTransform.position = new Vector3(rectWaypoint.x, rectWaypoint.y, waypointTransform.position.z);

					if(RectContainsCursor (screenPos.x, screenPos.y, 64, 64))
						eventSystem.SetSelectedGameObject (waypointTransform.gameObject);
					else
						eventSystem.SetSelectedGameObject (null);
				}
			}else{
				waypointButtonImg.enabled = false;
				// While no node is marked, the game's nodeSelected flag is forced back to false on
				// every GUI event.
				game.nodeSelected = false;
			}
			
			if(attackTarget){
				Vector3 screenPos = Camera.main.WorldToScreenPoint (attackTarget.position);
				rectWaypoint = new Rect (screenPos.x, screenPos.y + 56, 200, 64);
				if(attackPanelObj){
					attackTransform.position = new Vector3(rectWaypoint.x, rectWaypoint.y, attackTransform.position.z);

					// Joystick selection replaces mouse hover: the cursor point picks one of three
					// 64 px cells. For a target at (500,200), x 436–500 selects button 0, x
					// 500–564 selects button 1, x 564–628 selects button 2, and anything else
					// clears the selection.
					if(Input.GetJoystickNames().Length > 0){
						if(RectContainsCursor (screenPos.x - 64, screenPos.y, 64, 64))
							eventSystem.SetSelectedGameObject (attackButtonObj[0]);
						else if(RectContainsCursor (screenPos.x, screenPos.y, 64, 64))
							eventSystem.SetSelectedGameObject (attackButtonObj[1]);
						else if(RectContainsCursor (screenPos.x + 64, screenPos.y, 64, 64))
							eventSystem.SetSelectedGameObject (attackButtonObj[2]);
						else
							eventSystem.SetSelectedGameObject (null);
					}
				}
			}

			if(healTarget){
				Vector3 screenPos = Camera.main.WorldToScreenPoint (healTarget.position);
				rectWaypoint = new Rect (screenPos.x, screenPos.y + 56, 200, 64);
				if(healPanelObj){
					healTransform.position = new Vector3(rectWaypoint.x, rectWaypoint.y, healTransform.position.z);
					
					if(Input.GetJoystickNames().Length > 0){
						if(RectContainsCursor (screenPos.x - 64, screenPos.y, 64, 64))
							eventSystem.SetSelectedGameObject (healButtonObj[0]);
						else if(RectContainsCursor (screenPos.x, screenPos.y, 64, 64))
							eventSystem.SetSelectedGameObject (healButtonObj[1]);
						else if(RectContainsCursor (screenPos.x + 64, screenPos.y, 64, 64))
							eventSystem.SetSelectedGameObject (healButtonObj[2]);
						else
							eventSystem.SetSelectedGameObject (null);
					}
				}
			}

			if (buyPanelObj && buyPanelObj.activeSelf && game.myCommandBase && buyTransform) {
				Vector3 screenPos = Camera.main.WorldToScreenPoint (game.myCommandBase.transform.position);
				// A zero-size rect only carries the anchor, 75 px left of the command base's
				// screen point.
				rectWaypoint = new Rect (screenPos.x - 75, screenPos.y, 0, 0);
				buyTransform.position = new Vector3(rectWaypoint.x, rectWaypoint.y, buyTransform.position.z);
				if(Input.GetJoystickNames().Length > 0){
					// Rows stack downward in 71 px steps: soldier covers y-66..y+5, tank
					// y-137..y-66 and helicopter y-208..y-137. The three unit callouts share one
					// column at x+73 (80×167), and the first callout that is interactable and
					// expanded wins.
					if(RectContainsCursor (rectWaypoint.x, rectWaypoint.y - 66, 73, 71))
						eventSystem.SetSelectedGameObject (buyButtons["soldier"].gameObject);
					else if(RectContainsCursor (rectWaypoint.x, rectWaypoint.y - 137, 73, 71))
						eventSystem.SetSelectedGameObject (buyButtons["tank"].gameObject);
					else if(RectContainsCursor (rectWaypoint.x, rectWaypoint.y - 208, 73, 71))
						eventSystem.SetSelectedGameObject (buyButtons["helicopter"].gameObject);
					else if(RectContainsCursor (rectWaypoint.x + 73, rectWaypoint.y - 66, 80, 167) && buyButtonsUnitsButtons["soldier"].IsInteractable() && buyButtonsUnitsButtons["soldier"].GetComponent<GuiPanelAnimate>().isExpanded)
						eventSystem.SetSelectedGameObject (buyButtonsUnitsButtons["soldier"].gameObject);
					else if(RectContainsCursor (rectWaypoint.x + 73, rectWaypoint.y - 66, 80, 167) && buyButtonsUnitsButtons["tank"].IsInteractable() && buyButtonsUnitsButtons["tank"].GetComponent<GuiPanelAnimate>().isExpanded)
						eventSystem.SetSelectedGameObject (buyButtonsUnitsButtons["tank"].gameObject);
					else if(RectContainsCursor (rectWaypoint.x + 73, rectWaypoint.y - 66, 80, 167) && buyButtonsUnitsButtons["helicopter"].IsInteractable() && buyButtonsUnitsButtons["helicopter"].GetComponent<GuiPanelAnimate>().isExpanded)
						eventSystem.SetSelectedGameObject (buyButtonsUnitsButtons["helicopter"].gameObject);
					else
						eventSystem.SetSelectedGameObject (null);
				}
			}
			
			// The naval panel has a single ship row, 66 px tall, plus its callout column to the
			// right.
			if (navalPanelObj && navalPanelObj.activeSelf && game.myNavalYard) {
				Vector3 screenPos = Camera.main.WorldToScreenPoint (game.myNavalYard.transform.position);
				rectWaypoint = new Rect (screenPos.x - 75, screenPos.y, 0, 0);
				navalTransform.position = new Vector3(rectWaypoint.x, rectWaypoint.y, navalTransform.position.z);
				if(Input.GetJoystickNames().Length > 0){
					if(RectContainsCursor (rectWaypoint.x, rectWaypoint.y - 66, 73, 66))
						eventSystem.SetSelectedGameObject (navalButtons["ship"].gameObject);
					else if(RectContainsCursor (rectWaypoint.x + 73, rectWaypoint.y - 66, 80, 167) && buyButtonsNavalButtons["ship"].IsInteractable())
						eventSystem.SetSelectedGameObject (buyButtonsNavalButtons["ship"].gameObject);
					else
						eventSystem.SetSelectedGameObject (null);
				}
			}
			
			if (airfieldPanelObj && airfieldPanelObj.activeSelf) {
				// Unlike the other panels, this one is offset up and to the right of the air base
				// (+120, +100).
				Vector3 screenPos = Camera.main.WorldToScreenPoint (game.myAirBase.transform.position);
				rectWaypoint = new Rect (screenPos.x + 120, screenPos.y + 100, 0, 0);
				airfieldTransform.position = new Vector3(rectWaypoint.x, rectWaypoint.y, airfieldTransform.position.z);
				if(Input.GetJoystickNames().Length > 0){
					if(RectContainsCursor (rectWaypoint.x, rectWaypoint.y - 66, 73, 71))
						eventSystem.SetSelectedGameObject (airfieldButtons["jet"].gameObject);
					else if(RectContainsCursor (rectWaypoint.x + 73, rectWaypoint.y, 167, 80) && buttonAirstrikeButton.IsInteractable())
						eventSystem.SetSelectedGameObject (buttonAirstrikeButton.gameObject);
					else if(RectContainsCursor (rectWaypoint.x + 73, rectWaypoint.y - 66, 167, 80) && buyButtonsAirfieldButtons["jet"].IsInteractable())
						eventSystem.SetSelectedGameObject (buyButtonsAirfieldButtons["jet"].gameObject);
					else
						eventSystem.SetSelectedGameObject (null);
				}
			}
		}

		/// <summary>
		/// Builds a fresh rect on each call and tests the VirtualCursor position against it, using
		/// the same coordinates as the screen positions in OnGUI.
		/// </summary>
		bool RectContainsCursor(float x, float y, float width, float height)
		{
			return new Rect (x, y, width, height).Contains(VirtualCursor.GetPosition());
		}


		/// <summary>
		/// Callback handed to GameController with each purchase. "unit" re-evaluates the
		/// command-base buttons after money or army size changed. "airstrike" updates the jet stock
		/// label and the two airfield buttons.
		/// </summary>
		public void OnBuyEvent(string _type,string _unit){
			switch (_type) {
			case "unit":
				SetBuyButtons(game.myCommandBase);
				// An open naval callout is refreshed too, so a ship cannot be bought past the 5-unit cap.
				if(navalPanelObj && navalPanelObj.activeSelf) SetNavalButtons(game.myNavalYard);
				break;
			case "airstrike":
				// The label reads "X" followed by the team's stored airstrike count, for example
				// "X2".
				airfieldButtons[_unit].transform.FindChild("Text").GetComponent<Text>().text = "X"+game.airStrike[game.playerTeam].ToString();
								
				buyButtonsAirfieldPanels[_unit].GetComponent<Button>().interactable = game.unitCost[_unit] <= game.moneyPlayer[game.playerTeam];
				// Launching an airstrike needs at least one stored strike and game.moves equal to
				// 3.
				buttonAirstrikeButton.interactable = game.airStrike[game.playerTeam] > 0 && game.moves == 3;

				break;
			}
		}
		
		/// <summary>
		/// For each unit type that has both a buy button and a callout, this method rebinds the
		/// callout's click handler and recomputes whether it can be pressed.
		/// </summary>
		public void SetBuyButtons(GameObject _targetBase){
			foreach (string key in game.unitCost.Keys){
				if (buyButtons.ContainsKey(key) && buyButtonsUnitsPanels.ContainsKey(key)) {			
					// The handler below runs later, so it captures this per-iteration copy of the
					// key.
					string _btnUnit = key;
					
					Button btn = buyButtonsUnitsPanels[_btnUnit].GetComponent<Button>();
					// Clearing first stops listeners from piling up, because this runs each time
					// the panel opens and after every purchase; stacked handlers would buy once
					// per copy on a single click.
					btn.onClick.RemoveAllListeners();
					// The click handler reads game.myCommandBase when clicked, while the enabled
					// test below uses the _targetBase argument.
					btn.onClick.AddListener(() => { game.BuyButtonClickEvent(_btnUnit, game.myCommandBase, TileNode.TileType.Normal, OnBuyEvent); });					
					// All three conditions must hold. With cost 100 and money 80 the button is
					// disabled; with enough money it is enabled at 4 units and disabled at 5.
					btn.interactable = game.BuyButtonEnabledStateEvent(_targetBase, TileNode.TileType.Normal) && game.unitCost[_btnUnit] <= game.moneyPlayer[game.playerTeam] && game.CheckAllUnitsCount(game.playerTeam) < 5;
				}
			}
		}
		
		/// <summary>
		/// Same procedure as SetBuyButtons, but it uses the naval yard and water tiles, and carries
		/// the same 5-unit cap.
		/// </summary>
		public void SetNavalButtons(GameObject _targetBase){
			foreach (string key in game.unitCost.Keys){
				if (navalButtons.ContainsKey(key) && buyButtonsNavalPanels.ContainsKey(key)) {
					string _btnUnit = key;
					
					Button btn = buyButtonsNavalPanels[_btnUnit].GetComponent<Button>();
					btn.onClick.RemoveAllListeners();
					btn.onClick.AddListener(() => { game.BuyButtonClickEvent(_btnUnit, game.myNavalYard, TileNode.TileType.Water, OnBuyEvent); });					
					
					btn.interactable = game.unitCost[_btnUnit] <= game.moneyPlayer[game.playerTeam] && game.BuyButtonEnabledStateEvent(_targetBase, TileNode.TileType.Water) && game.CheckAllUnitsCount(game.playerTeam) < 5;
				}
			}
		}
		
		/// <summary>
		/// Airfield purchases have no unit cap: the jet callout depends only on cost versus money,
		/// and the airstrike button state is refreshed here as well.
		/// </summary>
		public void SetAirfieldButtons(GameObject _targetBase){
			foreach (string key in game.unitCost.Keys){
				if (airfieldButtons.ContainsKey(key) && buyButtonsAirfieldPanels.ContainsKey(key)) {
					string _btnUnit = key;
					
					Button btn = buyButtonsAirfieldPanels[_btnUnit].GetComponent<Button>();
					airfieldButtons[_btnUnit].transform.FindChild("Text").GetComponent<Text>().text = "X"+game.airStrike[game.playerTeam].ToString();
					
					buyButtonsAirfieldPanels[_btnUnit].GetComponent<Button>().interactable = game.unitCost[_btnUnit] <= game.moneyPlayer[game.playerTeam];
					btn.onClick.RemoveAllListeners();
					btn.onClick.AddListener(() => {
						game.BuyAirStrikeButtonClickEvent(_btnUnit, game.playerTeam, OnBuyEvent); 
					});
					buttonAirstrikeButton.interactable = game.airStrike[game.playerTeam] > 0 && game.moves == 3;
				}
			}
		}
		
		/// <summary>
		/// Spawns a banner under the canvas and plays it once; an effect name matching no case does
		/// nothing.
		/// </summary>
		public void SetTextFx(string text, string effect)
		{
			TextFxUGUI tfx = null;
			
			switch (effect) {
				case "turn blue":
					if(TextFxTurnBluePre){
						TextFxTurnBlue = Instantiate(TextFxTurnBluePre, Vector3.zero, Quaternion.identity) as RectTransform;
						// Passing false keeps the prefab's local layout instead of preserving its
						// world position under the new parent.
						TextFxTurnBlue.SetParent (this.canvas.transform, false);
						
						tfx = TextFxTurnBlue.GetComponent<TextFxUGUI>();
					}
					break;
				case "turn yellow":
					if(TextFxTurnYellowPre){
					TextFxTurnYellow = Instantiate(TextFxTurnYellowPre, Vector3.zero, Quaternion.identity) as RectTransform;
					TextFxTurnYellow.SetParent (this.canvas.transform, false);
					
					tfx = TextFxTurnYellow.GetComponent<TextFxUGUI>();
					}
					break;
				case "win blue":
					// A win banner is spawned only while no earlier one is alive; turn banners are
					// spawned on every call.
					if(TextFxWinBluePre && !TextFxWinBlue){
						TextFxWinBlue = Instantiate(TextFxWinBluePre, Vector3.zero, Quaternion.identity) as RectTransform;
						TextFxWinBlue.SetParent (this.canvas.transform, false);
						
						tfx = TextFxWinBlue.GetComponent<TextFxUGUI>();
					}
					break;
				case "win yellow":
					if(TextFxWinYellowPre && !TextFxWinYellow){
						TextFxWinYellow = Instantiate(TextFxWinYellowPre, Vector3.zero, Quaternion.identity) as RectTransform;
						TextFxWinYellow.SetParent (this.canvas.transform, false);
						
						tfx = TextFxWinYellow.GetComponent<TextFxUGUI>();
					}
					break;
			}
			
			if (tfx) {
				// The animation is reset and started, then handed to the coroutine that destroys
				// it once it stops playing.
				tfx.AnimationManager.SetEndState();
				tfx.AnimationManager.PlayAnimation (0f, 0);
				StartCoroutine("WaitTextFxState", tfx);
			}
		}
		
		/// <summary>
		/// Waits at least one frame before polling, then checks Playing each frame and destroys the
		/// banner as soon as it is false. After that, the win fields test false, so another win
		/// banner can be shown.
		/// </summary>
		IEnumerator WaitTextFxState(TextFxUGUI txtMngr){
			do
				yield return null;
			while (txtMngr.AnimationManager.Playing);				
			
			Destroy(txtMngr.gameObject);
		}
		
		public void SetArmyCount(int count){
			// The "/5" matches the unit cap checked in the buy methods; a count of 3 shows "3/5".
			this.textUnitCount.text = string.Format("{0}/5", count);
		}
		
		/// <summary>
		/// Opening a panel refreshes its buttons, so they reflect current money and unit count.
		/// </summary>
		public void SetBuyPanel(bool _active){
			if(buyPanelObj){
				buyPanelObj.SetActive(_active);
				if(_active) SetBuyButtons(game.myCommandBase);
			}
		}
		
		public void SetNavalPanel(bool _active){
			if(navalPanelObj){
				navalPanelObj.SetActive(_active);
				if(_active) SetNavalButtons(game.myNavalYard);
			}
		}
		
		public void SetAirfieldPanel(bool _active){
			if(airfieldPanelObj){
				airfieldPanelObj.SetActive(_active);
				if(_active) SetAirfieldButtons(game.myAirBase);
			}
		}
		
		public void WaypointMarkerEvent(){
			if(waypointNode){
				// The flag is set before the move request.
				game.nodeSelected = true;
				game.MoveToNodeClickedEvent(waypointNode.GetComponent<TileNode>());
			}
		}
		
		// Set the waypoint marker world position
		public void ShowWaypointMarker(Transform node = null)
		{
			// Passing null removes the marker; the next OnGUI hides the button image and clears
			// nodeSelected.
			waypointNode = node;
		}
		
		/// <summary>
		/// Turns every arrow off, then lights those with an index below game.moves; with moves at
		/// 2, arrows 0 and 1 show.
		/// </summary>
		public void SetTurnArrows(){
			for (int i = 0; i < turnArrows.Length; i++) {
				turnArrows[i].enabled = false;
			}
			
			for (int i = 0; i < game.moves; i++) {
				if(i >= 0) turnArrows[i].enabled = true;
			}
		}
		
		/// <summary>
		/// Window body for GUILayout.Window. The toggle writes straight into game.useTurns, and the
		/// turn controls appear only while it is on.
		/// </summary>
		void TheWindow(int id){
			// Tell the game if we want to use turns
			GUILayout.Space(10);
			game.useTurns = GUILayout.Toggle(game.useTurns, "USE TURNS");
			
			if(game.useTurns){
				GUILayout.Space(10);
				
				if(GUILayout.Button("Change Turns"))
					game.ChangeTurn();
				
				GUILayout.Space(10);
				
				// Display player information
				GUILayout.Label(string.Format("Player {0}'s Turn", game.currPlayerTurn + 1));
			}
		}
	}
}
