/*
 * Sets up a gameplay scene from the level number stored under the PlayerPrefs key LevelSelected.
 * In Awake the component registers itself as the static Instance and resets shared static values.
 * It then turns on one of four environment objects and calls ActivateLevel to enable the matching
 * one of sixteen level objects. Next it detaches the player control and camera objects from their
 * parents, places the control object at that level's start position, and picks a skybox and an
 * enemy activation range. Start, which Unity runs after Awake, then shows or disables interstitial
 * ads according to the RemoveAds key.
 */
using UnityEngine;

public class TempGameManager : MonoBehaviour {
	/// <summary>
	/// Set twice in Awake; nothing in this class clears it again, so it keeps pointing at the last
	/// component whose Awake ran.
	/// </summary>
	public static TempGameManager Instance = null;
	/// <summary>
	/// Player control root. Awake unparents it and then writes the level's start position into its
	/// localPosition, which is a world position once it has no parent.
	/// </summary>
	public GameObject Control ;
	/// <summary>
	/// Camera object that Awake detaches from its parent in every level branch; its position is not
	/// changed here.
	/// </summary>
	public GameObject cameraObj ;
	/// <summary>
	/// Must carry a Camera component. Levels 2 and 5 call GetComponent&lt;Camera&gt;() on it, which
	/// returns null when the component is missing, and setting far on that null throws.
	/// </summary>
	public GameObject MainCameraObj ;
	public Vector3 Pos ;
	//Levels
	public GameObject Level_1;
	public GameObject Level_2;
	public GameObject Level_3;
	public GameObject Level_4;
	public GameObject Level_5;
	public GameObject Level_6;
	public GameObject Level_7;
	public GameObject Level_8;
	public GameObject Level_9;
	public GameObject Level_10;
	public GameObject Level_11;
	public GameObject Level_12;
	public GameObject Level_13;
	public GameObject Level_14;
	public GameObject Level_15;
	public GameObject Level_16;
	//Player Controls
	public GameObject[] PlayerControls;
	/// <summary>
	/// Indexed by level number minus one, so level 7 reads element 6. It needs at least 16 entries
	/// or level 16 throws an index error.
	/// </summary>
	public Vector3[] Player_Positions_AcordToLevel;
	/// <summary>
	/// Indexed by environment, not by level: Env1 uses 0, Env2 uses 1, Env3 uses 2 and Env4 uses 3.
	/// Four entries therefore cover all sixteen levels.
	/// </summary>
	public Material[] Skybox_According_To_Level;
	//Env
	public GameObject Env1;
	public GameObject Env2;
	public GameObject Env3;
	public GameObject Env4;
	public GameObject InstantiateEnv1;
	public GameObject InstantiateEnv2;
	public GameObject InstantiateEnv3;

	public GameObject Env2Parent;
	public GameObject Env3Parent;
	/// <summary>
	/// Static fields outlive scene loads, so Awake sets this back to false each time the scene
	/// starts.
	/// </summary>
	public static bool CutsceneOver;
	public bool WheelDust;
	/// <summary>
	/// Marks as static every object in obj's hierarchy that holds a MeshCollider, obj itself
	/// included. GetComponentsInChildren skips inactive children by default, so colliders under
	/// inactive objects are left unchanged. An object with two MeshColliders is simply set twice.
	/// </summary>
	void TurnToStatic(GameObject obj){
		MeshCollider[] colliders = obj.GetComponentsInChildren<MeshCollider>();
		for (int i = 0; i < colliders.Length; i++) {
			colliders[i].gameObject.isStatic =  true;
		}
	}
	/// <summary>
	/// Parameterless overload with an empty body. The Invoke calls in Awake name TurnToStatic as a
	/// string, and Invoke passes no arguments.
	/// </summary>
	void TurnToStatic(){
	}
	/// <summary>
	/// Runs after Awake, so level setup is finished before any ad call. A missing RemoveAds key
	/// reads as 0, so ads are shown unless the stored value is exactly 1.
	/// </summary>
	void Start(){
		if (PlayerPrefs.GetInt ("RemoveAds") != 1) {
			AdmobAd.Instance ().ShowInterstitialAd ();
			AdmobAd.Instance ().LoadInterstitialAd ();
		} else {
			AdmobAd.Instance ().DisableAd ();
		}
	}
	/// <summary>
	/// Resets static values, then runs one branch chosen by LevelSelected. A missing key reads as
	/// 0, and any value outside 1 to 16 matches no branch. In that case no environment or level is
	/// switched, and the control object, camera and skybox stay as placed in the scene.
	/// </summary>
	void Awake () {
		Instance = this;
		CutsceneOver = false;
		// Requests 30 frames per second; the platform's vsync setting can still take precedence
		// over this value.
		Application.targetFrameRate = 30;
		AudioListener.volume = 1;
		// Clears another class's static Instance. Anything that reads it before TutorialHandling
		// assigns it again gets null.
		TutorialHandling.Instance = null;
		Instance = this;
		// Every branch follows one pattern: enable an environment, call ActivateLevel, unparent
		// camera and control, place control at element level minus one, then set the environment's
		// skybox and the enemy range. Levels 1, 5, 9, 13 and 16 use Env1; levels 2, 6, 10 and 14
		// use Env2; levels 3, 7, 11 and 15 use Env3; levels 4, 8 and 12 use Env4.
		if (PlayerPrefs.GetInt ("LevelSelected") == 1) {
			Env1.gameObject.SetActive (true);
			// ActivateLevel reads LevelSelected again on its own. It picks the same level number
			// because nothing between the two reads writes the key.
			ActivateLevel ();
			// Assigning parent as null makes the object a root and keeps its world position.
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			// Unparenting on the line above is what makes this local value a world coordinate. For
			// level 1, element 0 of the positions array becomes the control object's world
			// position.
			Control.transform.localPosition = Player_Positions_AcordToLevel [0];
			RenderSettings.skybox = Skybox_According_To_Level [0];
			// ActiveRange is static on EnemyAI, so this one value applies to every enemy. Env1 and
			// Env2 levels use 50, while Env3 and Env4 levels use 80.
			EnemyAI.ActiveRange = 50;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 2) {
			// Only levels 2 and 5 cut the far clip plane to 55. All other levels keep the camera's
			// value from the scene.
			MainCameraObj.GetComponent<Camera>().far = 55f;
			Env2.gameObject.SetActive (true);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [1];
			RenderSettings.skybox = Skybox_According_To_Level [1];
			EnemyAI.ActiveRange = 50;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 3) {
			Env3.gameObject.SetActive (true);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [2];
			RenderSettings.skybox = Skybox_According_To_Level [2];
			EnemyAI.ActiveRange =80;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 4) {
			Env4.gameObject.SetActive (true);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [3];
			RenderSettings.skybox = Skybox_According_To_Level [3];
			EnemyAI.ActiveRange =80;
		}

		else if (PlayerPrefs.GetInt ("LevelSelected") == 5) {
			// Level 5 reuses Env1 and skybox 0 like level 1, but also shortens the camera's far
			// plane at the end of its branch.
			Env1.gameObject.SetActive (true);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [4];
			RenderSettings.skybox = Skybox_According_To_Level [0];
			EnemyAI.ActiveRange =50;
			MainCameraObj.GetComponent<Camera>().far = 55f;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 6) {
			Env2.gameObject.SetActive (true);
			// Levels 6 to 16 schedule a call by name three seconds after Awake, and levels 1 to 5
			// do not. Invoke calls are dropped if this component is destroyed before the delay
			// ends.
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [5];
			RenderSettings.skybox = Skybox_According_To_Level [1];
			EnemyAI.ActiveRange =50;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 7) {
			Env3.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [6];
			RenderSettings.skybox = Skybox_According_To_Level [2];
			EnemyAI.ActiveRange =80;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 8) {
			Env4.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [7];
			RenderSettings.skybox = Skybox_According_To_Level [3];
			EnemyAI.ActiveRange =80;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 9) {
			Env1.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [8];
			RenderSettings.skybox = Skybox_According_To_Level [0];
			EnemyAI.ActiveRange =50;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 10) {
			Env2.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [9];
			RenderSettings.skybox = Skybox_According_To_Level [1];
			EnemyAI.ActiveRange =50;
			// Sets volume to 1, the same value assigned at the top of Awake.
			AudioListener.volume = 1;
		}
			else if (PlayerPrefs.GetInt ("LevelSelected") == 11) {
			Env3.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [10];
			RenderSettings.skybox = Skybox_According_To_Level [2];
			EnemyAI.ActiveRange =80;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 12) {
			Env4.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [11];
			RenderSettings.skybox = Skybox_According_To_Level [3];
			EnemyAI.ActiveRange =80;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 13) {
			Env1.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [12];
			RenderSettings.skybox = Skybox_According_To_Level [0];
			EnemyAI.ActiveRange =50;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 14) {
			Env2.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [13];
			RenderSettings.skybox = Skybox_According_To_Level [1];
			EnemyAI.ActiveRange =50;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 15) {
			Env3.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [14];
			RenderSettings.skybox = Skybox_According_To_Level [2];
			EnemyAI.ActiveRange =80;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 16) {
			// Level 16 uses Env1, skybox 0 and range 50, the same setup as levels 1, 5, 9 and 13.
			// Its start position is element 15, the last one the positions array must hold.
			Env1.gameObject.SetActive (true);
			Invoke("TurnToStatic",3);
			ActivateLevel ();
			cameraObj.transform.parent = null;
			Control.transform.parent = null;
			Control.transform.localPosition = Player_Positions_AcordToLevel [15];
			RenderSettings.skybox = Skybox_According_To_Level [0];
			EnemyAI.ActiveRange =50;
		}
	}
	/// <summary>
	/// The three Env…Instantiation methods have empty bodies and are not called anywhere in this
	/// class.
	/// </summary>
	void Env1Instantiation(){
	}
	void Env2Instantiation(){
	}
	void Env3Instantiation(){
	}
	/// <summary>
	/// Reads LevelSelected itself, enables exactly one of the sixteen level objects and disables
	/// the other fifteen. Because every branch sets all sixteen, the result does not depend on
	/// which level was active before. Each Level field must be assigned, since an unassigned one
	/// throws when its branch touches it.
	/// </summary>
	void ActivateLevel(){ 
		if (PlayerPrefs.GetInt ("LevelSelected") == 1) {
			// Level fields are already GameObjects, so .gameObject returns the same object.
			Level_1.gameObject.SetActive (true);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);

		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 2) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (true);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 3) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (true);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 4) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (true);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}

		else if (PlayerPrefs.GetInt ("LevelSelected") == 5) {
			// Each branch differs from the others only in which single Level field receives true;
			// for example, value 5 enables Level_5.
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (true);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 6) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (true);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 7) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (true);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 8) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (true);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 9) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (true);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 10) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (true);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 11) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (true);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 12) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (true);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 13) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (true);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 14) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (true);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 15) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (true);
			Level_16.gameObject.SetActive (false);
		} 
		else if (PlayerPrefs.GetInt ("LevelSelected") == 16) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
			Level_11.gameObject.SetActive (false);
			Level_12.gameObject.SetActive (false);
			Level_13.gameObject.SetActive (false);
			Level_14.gameObject.SetActive (false);
			Level_15.gameObject.SetActive (false);
			Level_16.gameObject.SetActive (true);
		}
	}

}
