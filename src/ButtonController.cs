/*
 * Reacts to on-screen controls by changing state held on shared singletons such as
 * PlayerAutoTargetSight, StateManager, AnimationControl, WeaponManager and TutorialHandling.
 * Weapon switching and pickup only raise static flags (NextWeapon, PrevWeapon, PickUpWeapon) for
 * other code to read, and Awake clears them and publishes Instance. When a press matches the
 * tutorial step that is currently set, the step is cleared, the next one is set and OnlyOnceTrue
 * is called. The private Zoom and TimeSlow fields carry toggles between presses. JumpButton and
 * GetUpButton work as a pair around the jump, and slow-motion charges live in the time button's
 * text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class ButtonController : MonoBehaviour
{
	/// <summary>
	/// Empties trackingTargets from the last index down. Each Remove shortens the list by one, so
	/// index i-1 stays valid and the list always ends empty. It then clears both target references
	/// and shows AutoTargetHandling.
	/// </summary>
	public void ActiveAutoTarget()
	{
		for (int i = PlayerAutoTargetSight.Instance.trackingTargets.Count - 1; i >= 0; i--) {
			PlayerAutoTargetSight.Instance.trackingTargets.Remove (PlayerAutoTargetSight.Instance.trackingTargets [i]);
		}
		PlayerAutoTargetSight.Instance.AutoTargetObj = null;
		PlayerAutoTargetSight.Instance.target = null;
		AutoTargetHandling.gameObject.SetActive (true);
	}

	/// <summary>
	/// Does the same clearing as ActiveAutoTarget, but first calls DisableAutoTarget and finally
	/// hides AutoTargetHandling. GetUpButton relies on this.
	/// </summary>
	public void DeactiveAutoTarget()
	{

		PlayerAutoTargetSight.Instance.DisableAutoTarget ();
		for (int i = PlayerAutoTargetSight.Instance.trackingTargets.Count - 1; i >= 0; i--) {
			PlayerAutoTargetSight.Instance.trackingTargets.Remove (PlayerAutoTargetSight.Instance.trackingTargets [i]);
		}
		PlayerAutoTargetSight.Instance.AutoTargetObj = null;
		PlayerAutoTargetSight.Instance.target = null;
		AutoTargetHandling.gameObject.SetActive (false);
	}
	public GameObject AutoTargetHandling;

	public Sprite DefaultTexture;
	public Sprite ClickTexture;
	public GameObject SettingSliderButton;
	public GameObject SettingPanel;

	/// <summary>
	/// Button methods set these to true and never reset them here. Awake resets PrevWeapon and
	/// PickUpWeapon.
	/// </summary>
	public static bool PrevWeapon;
	public static bool Fire;
	public static bool PickUpWeapon;
	/// <summary>
	/// True from TimeSlowFunction until EndTimeSlowFunction. TimeButton uses it to decide whether a
	/// press starts or ends slow motion.
	/// </summary>
	bool TimeSlow;
	/// <summary>
	/// RunButton always sets these two to opposite values, and BlendWalk picks RunToWalk.
	/// </summary>
	bool BlendWalk;
	bool BlendRun;
	public GameObject JumpButtonObj;
	public GameObject GetUpButtonObj;
	public GameObject TwoGunButtonObj;
	public GameObject CameraObj;
	public GameObject WatchAddButtonObj;
	public GameObject BombBlastButtonObj;
	public GameObject TimeButtonObj;
	public GameObject RunButtonObj;
	public GameObject CameraZoomCollider;
	public GameObject ZoomButtonObj;


	public GameObject[] TutorialObj;
	public static ButtonController Instance;
	/// <summary>
	/// Needs WatchAddButtonObj assigned in the inspector. The button stays hidden until other code
	/// shows it.
	/// </summary>
	void Awake(){
		Instance = this;
		NextWeapon = false;
		ButtonController.PrevWeapon = false;
		ButtonController.PickUpWeapon = false;
		WatchAddButtonObj.gameObject.SetActive (false);
	}
	public void ActiveTutorial()
	{
		for (int v = 0; v < TutorialObj.Length; v++) {
			TutorialObj [v].gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Falls back in order: the "rewardedVideo" placement, then the default placement, then an
	/// AdMob interstitial followed by loading the next one. No ad is tried when the RemoveADDS pref
	/// is 1. The ammo refill happens right away either way, without waiting for an ad to finish.
	/// </summary>
	public void WatchAddButton()
	{
		if (PlayerPrefs.GetInt ("RemoveADDS") != 1) {
			if (Advertisement.IsReady ("rewardedVideo")) {
				Advertisement.Show ("rewardedVideo");
			} else {
				if (Advertisement.IsReady()) {
					Advertisement.Show ();
				} else {
					AdmobAd.Instance ().ShowInterstitialAd ();
					AdmobAd.Instance ().LoadInterstitialAd (true);
				}
			}
		}
		AmmoPickup ();
		WatchAddButtonObj.gameObject.SetActive (false);
	}

	private bool Zoom;
	/// <summary>
	/// Does nothing while lying down. The sprite shows the opposite action: ZoomOut while zoomed.
	/// Zoomed puts the camera parent at x 0.24, unzoomed at 0.05.
	/// </summary>
	public void ZoomButton()
	{
		if (TutorialHandling.Instance != null) {
			if (TutorialHandling.Instance.ZoomIn) {
				TutorialHandling.Instance.ZoomIn = false;
				TutorialHandling.Instance.GameComplete = true;
				TutorialHandling.Instance.OnlyOnceTrue ();
			}

		}
		if (!StateManager.Instance.layingdown) {
			if (!Zoom) {
				ZoomButtonObj.GetComponent<Image> ().sprite = ZoomOut;
				CameraObj.transform.parent.transform.localPosition = new Vector3 (0.24f, 0, 0);
				CameraZoomCollider.gameObject.SetActive (true);
				Zoom = true;
			} else {
				ZoomButtonObj.GetComponent<Image> ().sprite = ZoomIn;
				CameraObj.transform.parent.transform.localPosition = new Vector3 (0.05f, 0, 0);
				CameraZoomCollider.gameObject.SetActive (false);
				Zoom = false;
			}

		}
	}
	/// <summary>
	/// Loops over AvailableWeapons but reads the limits from Weapons at the same index. Both lists
	/// must line up entry by entry, and Weapons needs at least as many items.
	/// </summary>
	public void AmmoPickup()
	{
		for(int i=0;i<WeaponManager.Instance.AvailableWeapons.Count;i++)
		{
			int maxBullets = WeaponManager.Instance.Weapons [i].weaponStats.maxBullets;
			int MaxAmmo = WeaponManager.Instance.Weapons [i].maxAmmo;
			// The "Bozoka" entry is capped at one loaded and one carried round, and its RPG model
			// is shown. Every other weapon is refilled to its maxima.
			if(WeaponManager.Instance.AvailableWeapons [i].weaponID!="Bozoka"){
				WeaponManager.Instance.AvailableWeapons [i].weaponStats.curBullets = maxBullets;
				WeaponManager.Instance.AvailableWeapons [i].carryingAmmo = MaxAmmo;
		}
			else{
				WeaponManager.Instance.AvailableWeapons [i].weaponStats.curBullets = 1;
				WeaponManager.Instance.AvailableWeapons [i].carryingAmmo = 1;
				HandleShooting.Instance.RPGModel.gameObject.SetActive(true);
			}
		}
		// Refreshes the HUD after all counts have changed.
		WeaponManager.Instance.UpdateCanvasBullets ();
	}
	public void NextButton()
	{
		if (TutorialHandling.Instance != null) {
			if (TutorialHandling.Instance.ChangeWeapon) {
				TutorialHandling.Instance.ChangeWeapon = false;
				TutorialHandling.Instance.DogAttackButton = true;
				TutorialHandling.Instance.OnlyOnceTrue ();
			}
		}

		// Only raises the flag; the switch itself is left to whatever reads NextWeapon.
		NextWeapon = true;

	}
	public void PreviousButton()
	{
		PrevWeapon = true;
	}
	public void PickUpWeaponButton()
	{
		PickUpWeapon = true;
	}

	public GameObject[] Bombs;
	/// <summary>
	/// For each active bomb, runs a 20-unit kill pass and then a 5-unit damage pass, disables the
	/// bomb, advances the point object and plays the explosion.
	/// </summary>
	public void BlastBomb()
	{
		for(int m=0;m<Bombs.Length;m++){
			if (Bombs [m].gameObject.activeInHierarchy) {
				// Kill pass for each active bomb: colliders within 20 units that carry
				// CharacterStats, sit on layer 15 and are still alive. Each one reached must also carry
				// bl_MiniMapItem and EnemyAI, since both are fetched and used without a check.
				Collider[] hitColliders = Physics.OverlapSphere (Bombs [m].transform.position, 20);
				for (int b = 0; b < hitColliders.Length; b++) {
					// The health > 0 test stops a target from being handled twice. If two bombs
					// catch the same enemy, the first pass sets health to -1, so Counter drops
					// only once.
					if (hitColliders [b].GetComponent<CharacterStats> () && hitColliders [b].transform.gameObject.layer == 15 && hitColliders [b].GetComponent<CharacterStats> ().health > 0) {
						if (PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy) {
							if (PlayerAutoTargetSight.Instance.AutoTargetObj == hitColliders [b].transform.gameObject) {
								PlayerAutoTargetSight.Instance.DisableAutoTarget ();
							}
						}
						// Clears the dog's references to this target before it dies.
						RemoveFromDogSigth (hitColliders [b].transform.gameObject);
						if(hitColliders [b].GetComponent<AlliesBehavior>()){
							hitColliders [b].GetComponent<AlliesBehavior> ().AlertEveryoneInsideRangeTowardsPlayer (20, PlayerControl.Instance.GetComponent<CharacterStats> ());
						}
						hitColliders [b].GetComponent<CharacterStats> ().health = -1;
						hitColliders [b].GetComponent<bl_MiniMapItem> ().DestroyItem (true);
						// The counter only changes in KillAllEnemies mode. When it reaches zero or
						// below, the objective panel opens.
						if (EnemyCount.Instance != null) {
							if (EnemyCount.Instance.KillAllEnemies) {
								EnemyCount.Instance.Counter--;
								if (EnemyCount.Instance.EnemyLeft) {
									EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString ();
								}
								if (EnemyCount.Instance.Counter <= 0) {
									EnemyCount.Instance.ActiveObjectivePanel ();
								}
							}
						}
						// Takes the enemy out of all three EnemyAI manager lists so it is no
						// longer updated after KillCharacter.
						if (hitColliders [b].transform.GetComponent<EnemyAI> ().enManager.overrideUpdateOrder.Contains(hitColliders [b].transform.GetComponent<EnemyAI> ())) {
							hitColliders [b].transform.GetComponent<EnemyAI> ().enManager.overrideUpdateOrder.Remove(hitColliders [b].transform.GetComponent<EnemyAI> ());
						}
						if (hitColliders [b].transform.GetComponent<EnemyAI> ().enManager.toTick.Contains(hitColliders [b].transform.GetComponent<EnemyAI> ())) {
							hitColliders [b].transform.GetComponent<EnemyAI> ().enManager.toTick.Remove(hitColliders [b].transform.GetComponent<EnemyAI> ());
						}
						
						hitColliders [b].transform.GetComponent<EnemyAI> ().enManager.AllEnemies.Remove(hitColliders [b].transform.GetComponent<EnemyAI> ());
						hitColliders [b].transform.GetComponent<CharacterStats> ().KillCharacter ();
					}
				}
				// The else-if order means only the first matching component is acted on: player,
				// character, ModelDestroy, DestroyTank, then RagdollEnable. Characters here only
				// get health -1, and allies alert at twice the wide pass's radius (40).
				Collider[] closeColliders = Physics.OverlapSphere (Bombs [m].transform.position, 5);
				for (int t = 0; t < closeColliders.Length; t++) {
					if (closeColliders [t].GetComponent<PlayerHealth> ()) {
						closeColliders [t].GetComponent<PlayerHealth> ().HealthBar.fillAmount = 0;
						closeColliders [t].GetComponent<PlayerHealth> ().Died ();
					}else if(closeColliders [t].GetComponent<CharacterStats> ()){
						if(closeColliders [t].GetComponent<AlliesBehavior>()){
							closeColliders [t].GetComponent<AlliesBehavior> ().AlertEveryoneInsideRangeTowardsPlayer (40, PlayerControl.Instance.GetComponent<CharacterStats> ());
						}
						closeColliders[t].GetComponent<CharacterStats> ().health = -1;
					} else if (closeColliders [t].GetComponent<ModelDestroy> ()) {
						closeColliders [t].GetComponent<ModelDestroy> ().DestroyModel ();
					}else if (closeColliders [t].GetComponent<DestroyTank> ()) {
						closeColliders [t].GetComponent<DestroyTank> ().DestroyedTank ();
						if (closeColliders [t].GetComponentInChildren<RagdollEnable> ()) {
							closeColliders [t].GetComponentInChildren<RagdollEnable> ().EnableRagdoll ();
						}
					}
					else if(closeColliders [t].GetComponent<RagdollEnable> ()){
						closeColliders [t].GetComponent<RagdollEnable> ().EnableRagdoll ();
					}
				}
				Bombs [m].gameObject.SetActive (false);
				// The static NextObj, when set, is shown and stored as PointsCollection.Object.
				if (PointCollision.NextObj) {
					PointCollision.NextObj.gameObject.SetActive (true);
					PointsCollection.Object=PointCollision.NextObj;
				}
				// The bomb is already inactive, but its transform still gives the blast position.
				WeaponEffects.Instance.ExplosionEffect (Bombs[m].transform.position);
			}
			// This runs for every array entry, active or not, so the button is hidden whenever
			// Bombs is non-empty.
			BombBlastButtonObj.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// obj must carry CharacterStats, because its gameObject is read without a check. Clears the
	/// target from DogScript, DogSigth and the static trackingTargets list.
	/// </summary>
	public void RemoveFromDogSigth(GameObject obj){
		GameObject Target = obj.transform.GetComponent<CharacterStats>().gameObject;

		if (Target.gameObject==DogScript.Instance.Target) {
			DogScript.Instance.Target = null;
		}
		if (Target.gameObject==DogSigth.Instance.DogTarget) {
			DogSigth.Instance.DogTarget = null;
		}
		if (DogSigth.trackingTargets.Contains (Target.GetComponent<CharacterStats> ())) {
			DogSigth.trackingTargets.Remove (Target.GetComponent<CharacterStats> ());
		}
	}
	public void SettingSlider()
	{
		print ("INS");
		// The current sprite chooses the direction. DefaultTexture opens the panel with
		// "SettingOn"; anything else closes it. For the next second the sprite is null and alpha
		// 0, so a press in that window takes the closing branch.
		if (SettingSliderButton.GetComponent<Image> ().sprite == DefaultTexture) {
			SettingSliderButton.GetComponent<Image> ().sprite = null;
			Color SettingSliderImageColor =	SettingSliderButton.GetComponent<Image> ().color;
			SettingSliderImageColor.a=0;
			SettingSliderButton.GetComponent<Image> ().color=SettingSliderImageColor;
			// Invoke runs on scaled time. At a timeScale of 0.3 the one-second swap takes about
			// 3.3 real seconds.
			Invoke ("ClickTextureFunc", 1f);
			SettingPanel.GetComponent<Animation> ().Play ("SettingOn");
		} else {
			SettingSliderButton.GetComponent<Image> ().sprite = null;
			Color SettingSliderImageColor =	SettingSliderButton.GetComponent<Image> ().color;
			SettingSliderImageColor.a=0;
			SettingSliderButton.GetComponent<Image> ().color=SettingSliderImageColor;
			Invoke ("DefaultTextureFunc", 1f);
			SettingPanel.GetComponent<Animation> ().Play ("SettingOf");
		}

	}
	void ClickTextureFunc()
	{
		Color SettingSliderImageColor =	SettingSliderButton.GetComponent<Image> ().color;
		SettingSliderImageColor.a=1;
		SettingSliderButton.GetComponent<Image> ().color=SettingSliderImageColor;
		SettingSliderButton.GetComponent<Image> ().sprite = ClickTexture;
	}
	void DefaultTextureFunc()
	{
		Color SettingSliderImageColor =	SettingSliderButton.GetComponent<Image> ().color;
		SettingSliderImageColor.a=1;
		SettingSliderButton.GetComponent<Image> ().color=SettingSliderImageColor;
		SettingSliderButton.GetComponent<Image> ().sprite = DefaultTexture;
	}
	public void RestartButton()
	{
	}
	public void JumpButton()
	{
		// Jumps only while the Animator's OnGround bool is true.
		if (AnimationControl.Instance.anim.GetBool ("OnGround")) {
			ActiveAutoTarget ();
			// Moves the camera to its base position but leaves Zoom set, so GetUpButton can
			// restore the zoomed offset.
			if (Zoom) {
				CameraObj.transform.parent.transform.localPosition = new Vector3 (0, 0, 0);
				CameraZoomCollider.gameObject.SetActive (false);
			}

			if (TutorialHandling.Instance != null) {
				if (TutorialHandling.Instance.JumpButton) {
					TutorialHandling.Instance.JumpButton = false;
					TutorialHandling.Instance.GetUpButton = true;
					TutorialHandling.Instance.OnlyOnceTrue ();
				}
			}
			PlayerControl.Instance.GetComponent<Rigidbody> ().mass = 1f;
			print ("JumpActive");
			// The dog's collider is switched off during the jump, and GetUpButton turns it back
			// on.
			if (Dog) {
				Dog.GetComponent<CapsuleCollider> ().enabled = false;
			}

			JumpButtonObj.SetActive (false);
			StateManager.Instance.prepareToJump = true;
			AnimationControl.Instance.NormalPosition ();
		}
	
}
	/// <summary>
	/// True only when slow motion was started from the button. GetUpButton then leaves it running,
	/// and TimeSlowFunction also slows the Animator.
	/// </summary>
	public bool TImeSlowButtonPressed;
	public GameObject Dog;

	public void TimeButton()
	{

		// Charges are read from the first child's text, so that text must parse as an integer. For
		// example, "3" becomes "2" when slow motion starts; ending it costs nothing.
		string chargesText = TimeButtonObj.transform.GetChild (0).GetComponent<Text>().text;
		int charges = int.Parse (chargesText);
		if (charges > 0) {
			if (TimeSlow == false) {
				if (TutorialHandling.Instance != null) {
					if (TutorialHandling.Instance.SlowMotion) {
						TutorialHandling.Instance.SlowMotion = false;
						TutorialHandling.Instance.Run = true;
						TutorialHandling.Instance.OnlyOnceTrue ();
					}
				}
				charges--;
				TimeButtonObj.transform.GetChild (0).GetComponent<Text> ().text = charges.ToString ();

				TImeSlowButtonPressed = true;
				TimeSlowFunction ();
			} else {
				TImeSlowButtonPressed = false;
				EndTimeSlowFunction ();
			}
		}
		else{
			// With no charges left, a press can only end a slow motion already running.
			if (TimeSlow) {
				Instance.TimeButtonObj.transform.GetChild (1).GetComponent<Image> ().fillAmount = 1;
				TImeSlowButtonPressed = false;
				EndTimeSlowFunction ();
			}
		}
	}
	/// <summary>
	/// Time always drops to 0.3. The Animator speed is lowered only for button-started slow motion.
	/// </summary>
	public void TimeSlowFunction()
	{
		CameraObj.GetComponent<CameraFilterPack_Blur_Bloom> ().enabled = true;
		SlowMotionSoundEffect.Instance.SlowStart ();
		if (TImeSlowButtonPressed) {
			Time.timeScale = 0.3f;
			AnimationControl.Instance.anim.speed = 0.3f;
		} else {
			Time.timeScale = 0.3f;
		}
		TimeSlow = true;
		GettingAllTheAudioclips.Instance.EffectSound ();
	}
	public void EndTimeSlowFunction()
	{
		// Resets the second child's fill to full and hides it before restoring normal time and
		// Animator speed.
		Instance.TimeButtonObj.transform.GetChild (1).GetComponent<Image> ().fillAmount = 1;
		Instance.TimeButtonObj.transform.GetChild (1).gameObject.SetActive (false);
		CameraObj.GetComponent<CameraFilterPack_Blur_Bloom> ().enabled = false;
		SlowMotionSoundEffect.Instance.SlowEnd ();
		Time.timeScale = 1;
		AnimationControl.Instance.anim.speed = 1;
		TimeSlow = false;
		GettingAllTheAudioclips.Instance.EffectSound ();
	}

	public Sprite Forword;
	public Sprite Back;
	public Sprite Left;
	public Sprite Right;
	public void RunButton()
	{
			// StateManager.Run, which WalkToRun and RunToWalk set, decides the direction. Walking
			// switches to running at speed 0.2 and shows WalkTexture; running switches back to 0.1
			// and shows RunTexture.
			if (!StateManager.Instance.Run) {
			if (TutorialHandling.Instance != null) {
				if (TutorialHandling.Instance.Run) {
					TutorialHandling.Instance.Run = false;
					TutorialHandling.Instance.ZoomIn = true;
					TutorialHandling.Instance.OnlyOnceTrue ();
				}
			}
				RunButtonObj.GetComponent<Image> ().sprite = WalkTexture;
				PlayerControl.Instance.speed = 0.2f;
				BlendRun = true;
				BlendWalk = false;
			} else {
				RunButtonObj.GetComponent<Image> ().sprite = RunTexture;
				PlayerControl.Instance.speed = 0.1f;
				BlendWalk = true;
				BlendRun = false;
			}
			if (BlendWalk) {
				RunToWalk ();
			} else {
					WalkToRun ();
			}
	}
	public Sprite RunTexture;
	public Sprite WalkTexture;
	public Sprite ZoomIn;
	public Sprite ZoomOut;
	public void SecondGunButton()
	{
		
		if (TutorialHandling.Instance != null) {
			if (TutorialHandling.Instance.TwoGunAndFire) {
				TutorialHandling.Instance.ShootTheTarget2 = true;
				TutorialHandling.Instance.TwoGunAndFire = false;
				TutorialHandling.Instance.OnlyOnceTrue ();
			}
		}
		// Unequipping clears TwoHandedWeapon right away. Equipping while standing only plays
		// "Pistol_Equip" on layer 3 and leaves the flag false here; only the lying-down path sets
		// it true directly.
		if (IK_Handler_Player.TwoHandedWeapon) {
			IK_Handler_Player.TwoHandedWeapon = false;
			if (WeaponManager.Instance.newWeapon.twoHandedWeapon.weaponModel != null) {
				print ("Deactive");
				WeaponManager.Instance.newWeapon.twoHandedWeapon.weaponModel.SetActive (false);
				WeaponManager.Instance.newWeapon.WeaponLeftHand = false;
			}
			
			if (!StateManager.Instance.layingdown) {
				{
					AnimationControl.Instance.anim.SetLayerWeight(3,1f);
					AnimationControl.Instance.anim.Play ("Pistol_UnEquip");
				}
			} else {
				IK_Handler_Player.TwoHandedWeapon = false;
			}
		} else {
			

			if (!StateManager.Instance.layingdown) {
				{
					AnimationControl.Instance.anim.SetLayerWeight(3,1f);
					AnimationControl.Instance.anim.Play ("Pistol_Equip");
				}
			} else {
				IK_Handler_Player.TwoHandedWeapon = true;
			}
			// Aim weight restarts at 0 when the second gun is equipped, and the left-hand model is
			// shown if one exists.
			IK_Handler_Player.Instance.curAimWeight = 0;
			if (WeaponManager.Instance.newWeapon.twoHandedWeapon.weaponModel != null) {
				WeaponManager.Instance.newWeapon.twoHandedWeapon.weaponModel.SetActive (true);
				WeaponManager.Instance.newWeapon.WeaponLeftHand = true;
			}
		}
	}
	/// <summary>
	/// Sets the Animator "Run" float and the Run state that RunButton reads on its next press.
	/// </summary>
	void WalkToRun()
	{
		AnimationControl.Instance.anim.SetFloat ("Run", 1);
		StateManager.Instance.Run = true;

	}
	/// <summary>
	/// Raised by NextButton and reset in Awake.
	/// </summary>
	public static bool NextWeapon=false;

	public void GetUpButton()
	{
		// Stops all motion before the get-up animation starts.
		PlayerControl.Instance.GetComponent<Rigidbody> ().velocity=Vector3.zero;
		PlayerControl.Instance.GetComponent<Rigidbody> ().angularVelocity=Vector3.zero;

		Instance.DeactiveAutoTarget ();
		if (Zoom) {
			// Restores the zoomed offset at x 0.2, which differs from the 0.24 that ZoomButton
			// uses.
			CameraObj.transform.parent.transform.localPosition = new Vector3 (0.2f, 0, 0);
			CameraZoomCollider.gameObject.SetActive (true);
		}
		if (TutorialHandling.Instance != null) {
			if (TutorialHandling.Instance.GetUpButton) {
				TutorialHandling.Instance.GetUpButton = false;
				TutorialHandling.Instance.ChangeWeapon = true;
				TutorialHandling.Instance.OnlyOnceTrue ();
			}
		}
		if (Dog) {
			Dog.GetComponent<CapsuleCollider> ().enabled = true;
		}
		// A slow motion started some other way is ended here; one started from the button keeps
		// running.
		if (!TImeSlowButtonPressed) {
			if (Time.timeScale != 1) {
				EndTimeSlowFunction ();
			}
		}
		AnimationControl.Instance.anim.SetTrigger ("GetUp");
		// Clears OnGround and hides this button once the GetUp trigger has been set.
		StateManager.Instance.OnGround = false;
		GetUpButtonObj.gameObject.SetActive (false);
	}
	/// <summary>
	/// Reverses WalkToRun by setting "Run" to 0 and clearing StateManager.Run.
	/// </summary>
	void RunToWalk()
	{
		AnimationControl.Instance.anim.SetFloat ("Run", 0);
		StateManager.Instance.Run =false;
	}

}
