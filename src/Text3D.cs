/*
	Text3D.cs
	USE: 

	Create a Canvas Element and a Text Element if you don't have one
	Drag the Text Element on labelPrefab parameter on Inspector

	//AnimateLabel(YOURTEXT,ANIMATION_AMOUNT)

	//AnimationAmount = the amount of Y animation up while rising
*/

using UnityEngine;

using UnityEngine.UI;

///<summary>
///Text3D.cs
///Shows a screen space label that follows this object
///</summary>
public class Text3D : MonoBehaviour {

	public RectTransform labelPrefab;
	public Text labelText;
	
	Transform thisT;
	Vector2 textPosition;

	public float yOffset;
	public float yAnm;

	bool die;

	float amount;

	// Cached CanvasGroup of the label
	CanvasGroup canvasGroup;

	public Canvas canvas;
	Camera cam;

	// This is done before the game starts
	void Awake(){
		
		// Find the Canvas so it can be a parent for the Label
		Canvas[] sceneCanvas = (Canvas[])FindObjectsOfType(typeof(Canvas));
		
		if(sceneCanvas.Length == 0 )
		{
			Debug.LogError("There is no Canvas in the scene or Canvas GameObject isn't active, please create one - GameObject->UI->Canvas or activate existing");
		}
		// inspect the array for Canvas with RenderMode: ScreenSpace-Overlay property
		for(int i = 0; i < sceneCanvas.Length; i++)
		{
			if(sceneCanvas[i].enabled && sceneCanvas[i].gameObject.activeSelf && sceneCanvas[i].renderMode == RenderMode.ScreenSpaceOverlay)
			{
				// The last enabled, active overlay canvas in the array is the one used.
				canvas = sceneCanvas[i];
			}else{
				Debug.LogError("There is no Canvas with RenderMode: ScreenSpace - Overlay in the scene or it's disabled, please create one - GameObject->UI->Canvas or enable existing");
			}
		}
	}
	
	void Start () {


		// Check if the label prefab is assigned in Editor
		if (!labelPrefab) {
			Debug.LogWarning("labelPrefab is empty, please assign your label prefab in inspector");
			return;
		}

		// Caching the Object's transform
		thisT = transform;

		// Creating the Label prefab and setting it's parrent
		labelPrefab = Instantiate(labelPrefab, new Vector2(-1000, -1000), Quaternion.identity) as RectTransform;
		labelPrefab.SetParent(canvas.transform, false);
		
		// Getting the CanvasGroup component of a label
		canvasGroup = labelPrefab.GetComponent<CanvasGroup>();

		// Getting the Text of a label
		labelText = labelPrefab.GetComponent<Text>();
		labelText.resizeTextForBestFit = true;
		labelText.rectTransform.anchoredPosition = Vector2.zero;
		textPosition = labelText.rectTransform.anchoredPosition;
		labelText.resizeTextMinSize = 1;
		labelText.resizeTextMaxSize = 500;
		
		// The most important thing - setting Lable to be not interactable, so it won't mess with userd clicks
		canvasGroup.interactable = false;
		// With raycasts off, the label cannot catch clicks meant for controls beneath it.
		canvasGroup.blocksRaycasts = false;
		
		// A simple way to find a camera
		cam = Camera.main;
		
		// Setting a label to fully visible
		canvasGroup.alpha = 1;
		// Hidden until AnimateLabel is called.
		labelText.enabled = false;
	}
	
	void FixedUpdate () {		

		if (!labelPrefab) {
			return;
		}

		// Translate coordinates from 3d world space to screenspace
		labelPrefab.transform.position = cam.WorldToScreenPoint(new Vector3(thisT.position.x, thisT.position.y + yOffset + yAnm, thisT.position.z));		
		
	}
	void Update(){

		if (!labelPrefab) {
			return;
		}

		if(die){
			// Each frame keeps 80% of the remaining alpha (1, 0.8, 0.64, 0.51...). The fade
			// depends on frame rate and only nears zero. The end of the tween hides the text.
			canvasGroup.alpha = Mathf.Lerp(canvasGroup.alpha,0,0.2f);
		}
	}
	
	/// <summary>
	/// Shows the label and animates it rising
	/// </summary>
	/// <param name="txt">Text of the label</param>
	/// <param name="_amount">Amount of Y animation up while rising</param>
	public void AnimateLabel( string txt, float _amount){

		labelText.enabled = true;
		canvasGroup.alpha = 1;
		die = false;
		// These resets let the same label be shown again for a new value.
		yAnm = 0;
		amount = _amount;
		labelText.text = txt;
		

		// Translate coordinates from 3d world space to screenspace
		labelPrefab.transform.position = cam.WorldToScreenPoint(new Vector3(thisT.position.x, thisT.position.y + yOffset, thisT.position.z));	
		// After a 1 s delay, yAnm goes from 0 to _amount over 5 s. iTween calls the callbacks by
		// name, so renaming those methods breaks the animation.
		iTween.ValueTo(gameObject , iTween.Hash("from",yAnm,"to",_amount,"time",5 ,"delay",1,"onupdate" ,"AnimateLabelValue","oncomplete","AnimateLabelValueComplete"));
		}
	
	// Method that is called by onupdate of iTween method
	public void AnimateLabelValue(float value){
		yAnm = value;
		// Fading starts halfway up: with _amount 2 it begins at yAnm 1. An _amount of zero or less
		// starts the fade on the first update.
		if( yAnm >= amount/2){
			die = true;
		}
		
	}
	// Method that is called by oncomplete of iTween method
	public void AnimateLabelValueComplete(){
		labelText.enabled = false;
	}
}//End class
