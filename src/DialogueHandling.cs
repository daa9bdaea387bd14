/*
 * Runs a dialogue sequence for the selected level: it hides the game's on-screen controls, types
 * out localized lines through TypeWriterEffect, speaks them in English, and restores the controls
 * after the last line. Start waits 3 seconds, then AfterLoading hides the listed objects and shows
 * the first line. Each NextButton press moves the camera, replays the panel animations and shows
 * the next line. TypeWriterEffect shows the next button again only when a line finishes typing,
 * which paces the presses. Counter is the shared state: it indexes Text and picks keys in
 * AfterNextLocalization.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Crosstales.RTVoice;

public class DialogueHandling : MonoBehaviour {
	public GameObject ImageObj,TextObj,NextButtonObj,HeadingObj,CameraObjPos,ControlFreakCanvas;
	/// <summary>
	/// Only the length drives the sequence, because each entry is overwritten with localized text
	/// before it is shown, so the array needs at least one element.
	/// </summary>
	public string[] Text;
	/// <summary>
	/// Index of the line on screen; when a press raises it to Text.Length, the dialogue ends.
	/// </summary>
	[HideInInspector] public int Counter=0;
	TypeWriterEffect Twriter;
	bool write=true;
	public GameObject[] ObjectWhichYouWantToDisable;
	public Sprite OkTexture;
	public LayerMask Everything,Nothing;
	public GameObject Loading;
	void Awake(){
		// Keeps the controls canvas invisible and unclickable while the dialogue runs; the closing
		// branch of NextButton turns both back on.
		ControlFreakCanvas.GetComponentInChildren<GraphicRaycaster> ().enabled = false;
		ControlFreakCanvas.GetComponentInChildren<CanvasGroup> ().alpha = 0;
	}
	void Start(){
		// Child 0 stays hidden for 3 seconds while Loading is shown.
		Invoke ("AfterLoading",3f);
		transform.GetChild (0).gameObject.SetActive(false);
	}
	void AfterLoading(){
		transform.GetChild (0).gameObject.SetActive(true);
		Loading.gameObject.SetActive(false);
		// Objects are handled in three ways: MiniMapCanvas2D is only faded through its
		// CanvasGroup, RCCCanvas stays active but its Gas, Brake, Right, Left and Steering Wheel
		// images become transparent, and every other object is deactivated. Null entries are
		// skipped, and NextButton reverses each case.
		for (int i = 0; i < ObjectWhichYouWantToDisable.Length; i++) {
			if(ObjectWhichYouWantToDisable[i]!=null){
				if (ObjectWhichYouWantToDisable [i].gameObject.name != "MiniMapCanvas2D") {
					if (ObjectWhichYouWantToDisable [i].gameObject.name != "RCCCanvas") {
						ObjectWhichYouWantToDisable [i].gameObject.SetActive (false);
					} else {
						for (int j = 0; j < ObjectWhichYouWantToDisable [i].transform.childCount; j++) {
							if(ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Gas" ||
								ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Brake" ||
								ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Right" ||
								ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Left" ||
								ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Steering Wheel"){
								Color col = ObjectWhichYouWantToDisable [i].transform.GetChild (j).GetComponent<Image> ().color;
								col.a = 0f;
								ObjectWhichYouWantToDisable [i].transform.GetChild (j).GetComponent<Image> ().color = col;
							}
						}
					}
				} else {
					ObjectWhichYouWantToDisable [i].GetComponent<CanvasGroup> ().alpha = 0;
				}
			}
				
		}
		OnAnimation ();
		// Twriter is fetched here, so NextButton relies on AfterLoading having run first.
		Twriter = GetComponent<TypeWriterEffect> ();
		Text [Counter] = BeforeNextLocalization();
		Twriter.ShowText (Text [Counter],TextObj.GetComponent<Text>());
		StringForSpeaking ();
	}
	// software: rt voice
	public void StringForSpeaking(){
		// Only English lines are spoken; in other languages the lines are only typed.
		if(Localize.currentLanguage=="English"){
			Speaker.Speak(Text[Counter],null,null,true);
		}
	}
	public void NextButton(){
		Counter = Counter + 1;
		// With Text.Length 3, Start shows index 0, the first press shows 1, the second shows 2,
		// and the third press takes the else branch.
		if (Counter < Text.Length) {
			CameraObjPos.GetComponent<CameraPositioningAccordingToDialogue>().NextPosition();
			// OffAnimation hides the next button with its NextOff clip until TypeWriterEffect
			// finishes the new line, and the image and heading play their On clips again after 1
			// second.
			OffAnimation ();
			Invoke ("OnAnimation",1);
			Text[Counter] = AfterNextLocalization();
			Twriter.ShowText (Text [Counter],TextObj.GetComponent<Text>());
			StringForSpeaking();

		} else {
			if (TutorialHandling.Instance != null) {
				TutorialHandling.Instance.ParentTutorialObj.gameObject.SetActive (true);
				TutorialHandling.Instance.MoveTheJoystick = true;
			}
			if(DisableEnemies.Instance!=null){
				DisableEnemies.Instance.DisableEnemiesFunc();
			}
			transform.parent.parent.gameObject.SetActive (false);
			for (int i = 0; i < ObjectWhichYouWantToDisable.Length; i++) {
				if(ObjectWhichYouWantToDisable[i]!=null){
					if (ObjectWhichYouWantToDisable [i].gameObject.name != "MiniMapCanvas2D") {
						if (ObjectWhichYouWantToDisable [i].gameObject.name != "RCCCanvas") {
							ObjectWhichYouWantToDisable [i].gameObject.SetActive (true);
						} else {
							for (int j = 0; j < ObjectWhichYouWantToDisable [i].transform.childCount; j++) {
								if(ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Gas" ||
									ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Brake" ||
									ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Right" ||
									ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Left" ||
									ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="Steering Wheel"){
									Color col = ObjectWhichYouWantToDisable [i].transform.GetChild (j).GetComponent<Image> ().color;
									col.a = 1f;
									ObjectWhichYouWantToDisable [i].transform.GetChild (j).GetComponent<Image> ().color = col;
								} else if (ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.name=="ChooseYourControl"){
									ObjectWhichYouWantToDisable [i].transform.GetChild (j).gameObject.SetActive (true);
								}
							}
						}
					} else {
						ObjectWhichYouWantToDisable [i].GetComponent<CanvasGroup> ().alpha = 1;
					}
					// These steps restore the controls canvas, the alpha of the dog attack
					// button's image and the cutscene flag. They run once for each non-null entry,
					// so if the array has no non-null entries, none of them runs.
					ControlFreakCanvas.GetComponentInChildren<GraphicRaycaster> ().enabled = true;
					Color col1 = DogSigth.Instance.DogAttackButton.GetComponentInChildren<Image> ().color;
					col1.a = 255f;
					DogSigth.Instance.DogAttackButton.GetComponentInChildren<Image> ().color = col1;
						
					TempGameManager.CutsceneOver = true;
					ControlFreakCanvas.GetComponentInChildren<CanvasGroup> ().alpha = 1;
				}

			}
		}
		// This check runs after the increment. When the last line has just been shown, the button
		// is relabelled 1 second later; with Text.Length 3 that happens on the second press, at
		// Counter 2.
		if (Counter == Text.Length - 1) {
			Invoke ("ChangeTexture",1F);
		}
		// Deactivating and then reactivating the canvas makes Unity run OnDisable and OnEnable on
		// its components after every press.
		ControlFreakCanvas.gameObject.SetActive (false);
		ControlFreakCanvas.gameObject.SetActive (true);

	}
	void ChangeTexture(){
		NextButtonObj.GetComponentInChildren<Localize> ().LocalizeText ("ok");
	}

	public void OnAnimation(){
		ImageObj.GetComponent<Animation> ().Play ("ImageOn");
		HeadingObj.GetComponent<Animation>().Play("HeadingOn");
	}
	public void OffAnimation(){
		ImageObj.GetComponent<Animation> ().Play ("ImageOff");
		NextButtonObj.GetComponent<Animation> ().Play ("NextOff");
		HeadingObj.GetComponent<Animation>().Play("HeadingOff");
	}
	public string BeforeNextLocalization(){
		// Maps LevelSelected 1 to 16 to a first-line key. Any other value, including a missing
		// preference (which GetInt reads as 0), gives a single space.
		if (PlayerPrefs.GetInt ("LevelSelected") == 1) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveloo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 2) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelto");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 3) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveltro");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 4) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelfo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 5) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelfio");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 6) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelso");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 7) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelseo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 8) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveleo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 9) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelno");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 10) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelteo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 11) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelelo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 12) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveltwo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 13) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveltho");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 14) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelforo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 15) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelfifo");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 16) {
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelsixo");
		} else {
			return " ";
		}
	}
	public string AfterNextLocalization(){
		if (PlayerPrefs.GetInt ("LevelSelected") == 1) {
			
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelot");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 2) {
			
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveltt");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 3) {
			
			if(Counter==1){
				return TextObj.GetComponent<Localize> ().LocalizeText ("leveltrt");
			}
			else{
				return TextObj.GetComponent<Localize> ().LocalizeText ("levelttt");
			}
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 4) {
			
			if(Counter==1){
				return TextObj.GetComponent<Localize> ().LocalizeText ("levelfot");
			}
			else{
				return TextObj.GetComponent<Localize> ().LocalizeText ("levelfott");
			}
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 5) {
		
			if(Counter ==1){
				return TextObj.GetComponent<Localize> ().LocalizeText ("levelfit");
			}else{
				return TextObj.GetComponent<Localize> ().LocalizeText ("levelfitt");
			}
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 6) {
		
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelst");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 7) {
		
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelset");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 8) {
			
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelet");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 9) {
			
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelnt");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 10) {
			
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveltet");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 11) {
		
			
			if(Counter==1){
				return TextObj.GetComponent<Localize> ().LocalizeText ("levelelt");
			}
			else{
				return TextObj.GetComponent<Localize> ().LocalizeText ("leveleltt");
			}
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 12) {
		
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveltwt");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 13) {
		
			return TextObj.GetComponent<Localize> ().LocalizeText ("leveltht");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 14) {
		
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelfort");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 15) {
		
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelfift");
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 16) {
		
			return TextObj.GetComponent<Localize> ().LocalizeText ("levelsixt");
		} else {
			return " ";
		}
	}
}
