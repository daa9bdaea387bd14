/*
 * Controls vehicle sounds mostly by volume, with only ShootSound calling Play. The static Instance
 * lets other code raise or silence the idle engine, running engine and brake sources. ShootSound
 * restarts the shot clip at full volume.
 */
using UnityEngine;

public class AudioHandlingScript : MonoBehaviour {
	public AudioSource IdleEngine;
	public AudioSource RunningEngine;
	public AudioSource Shoot;
	public AudioSource Brakes;
	public AudioSource Turret;

	public static AudioHandlingScript Instance;
	// Use this for initialization
	void Start () {
		if(gameObject.activeInHierarchy) {
			Instance = this;
			RunningEngine.volume = 0;
			Shoot.volume = 0;
			Brakes.volume = 0;
			IdleEngine.volume = 1;
			// Turret may be left unassigned, so it is only muted when set.
			if (Turret) {
				Turret.volume = 0;
			}
			// StopSound undoes the idle volume of 1 set just above, so every assigned source
			// starts silent.
			StopSound ();
		}
	}
	
	public void StopSound () {
		IdleEngine.volume = 0;
		RunningEngine.volume = 0;
	}
	public void ShootSound () {
		Shoot.volume = 1;
		Shoot.Play ();
	}
	//for Player
	public void RunningEngineSound(){
		RunningEngine.volume = 1;
	}
	public void StopRunningEngineSound(){
		RunningEngine.volume = 0;
	}
	public void IdleEngineSound(){
		IdleEngine.volume = 1;
	}
	public void StopIdleEngineSound(){
		IdleEngine.volume = 0;
	}
	public void BrakeSound(){
		Brakes.volume = 1;
	}
	public void StopBrakeSound(){
		Brakes.volume = 0;
	}
}
