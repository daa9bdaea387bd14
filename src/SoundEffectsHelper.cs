/*
 * Plays one-shot voice and effect clips for player and enemy events through a static Instance set
 * in Awake. Player and effect clips go through MakeSound, which plays each clip twice: once on
 * audioSource and once as a clip placed at this object's position. Enemy lines go through
 * MakeEnemySound, which scales volume by EnemyAI.distance and then blocks further enemy lines
 * until a timer reopens the gate. The shared enemySoundTurn counter sets both that timer's length
 * and which line DifferentEnemySound picks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SoundEffectsHelper : MonoBehaviour
{
    public static SoundEffectsHelper Instance;

    /// <summary>
    /// Static, so every instance shares this level for PlayClipAtPoint, and nothing here changes it
    /// from 1.
    /// </summary>
    private static float Volume = 1f;

	//For Player
	public AudioClip Alright;
	public AudioClip AsYouWish;
	public AudioClip YesSir;
	public AudioClip Affirmative;
	public AudioClip Attack;
	public AudioClip EnemySpotted;
	public AudioClip ArrowRelease;
	public AudioClip Dead;
	public AudioClip Victory;
	public AudioClip GameOver;
	public AudioClip No;
	public AudioClip ClickSound;
	public AudioClip ActionSound;
	public AudioClip EnemySound_What;
	public AudioClip ButtonClick;
	public AudioClip RPGBlast;
	public AudioClip CarIn;
	public AudioClip CarOut;
	public AudioClip HeadShoot;
	public AudioClip Excelent;
	public AudioClip Nice;
	public AudioClip PlayerDieSound;
	public AudioClip HealthPickupSound;
	public AudioClip AmmoPickupSound;
	public AudioClip GoGoSound;
	public AudioClip DogBarkSound;
	public AudioClip EnemyDogBiteSound;
	public AudioClip Destroy1;
	public AudioClip Destroy2;

	//For Enemies
	public AudioClip Die1;
	public AudioClip Die2;
	public AudioClip Die3;
	public AudioClip EnemyFire;
	public AudioClip OpenFire;
	public AudioClip GetDown;
	public AudioClip GoThere;
	public AudioClip CircleParameter;
	AudioClip PrevClip;

	/// <summary>
	/// Gate for enemy lines, cleared after one plays and set again only by EnableEnemySounds.
	/// </summary>
	[HideInInspector]
	public bool EnemySounds=true;

	void Awake(){
		Instance = this;
	}
	public void Die1Effect(){
		MakeSound (Die1);
	}
	public void Die2Effect(){
		MakeSound (Die2);
	}
	public void Die3Effect(){
		MakeSound (Die3);
	}
	public void EnemyFireEffect(){
		MakeEnemySound (EnemyFire);
	}
	public void OpenFireEffect(){
		MakeEnemySound (OpenFire);
	}
	public void GetDownEffect(){
		MakeEnemySound (GetDown);
	}
	public void GoThereEffect(){
		MakeEnemySound (GoThere);
	}
	public void CircleParameterEffect(){
		MakeEnemySound (CircleParameter);
	}
	public void Destroy1Effect(){
		MakeSound (Destroy1);
	}
	public void Destroy2Effect(){
		MakeSound (Destroy2);
	}
	public void DogBarkSoundEffect(){
		MakeSound (DogBarkSound);
	}
	public void EnemyDogBiteSoundEffect(){
		MakeSound (EnemyDogBiteSound);
	}
	public void GoGoSoundEffect(){
		MakeSound (GoGoSound);
	}
	public void HealthPickupSoundEffect(){
		MakeSound (HealthPickupSound);
	}
	public void AmmoPickupSoundEffect(){
		MakeSound (AmmoPickupSound);
	}
	public void HeadShootEffect(){
		MakeSound (HeadShoot);
	}
	public void ExcelentEffect(){
		MakeSound (Excelent);
	}
	public void NiceEffect(){
		MakeSound (Nice);
	}
	public void CarInEffect(){
		MakeSound (CarIn);
	}
	public void CarOutEffect(){
		MakeSound (CarOut);
	}
	/// <summary>
	/// After one blast plays, further calls are ignored for 2 seconds until ActiveRPGSound sets
	/// this back.
	/// </summary>
	bool RPGBlastOnlyOnce=true;
	public void RPGBlastEffect(){
		if (RPGBlastOnlyOnce) {
			MakeSound (RPGBlast);
			RPGBlastOnlyOnce = false;
			Invoke ("ActiveRPGSound", 2);
		}
	}
	void ActiveRPGSound(){

		RPGBlastOnlyOnce = true;
	}
	public void ButtonClickSoundEffect(){
		MakeSound (ButtonClick);
	}

	public void PlayerMovementSounds(){
		// With int bounds the upper value is excluded, so rand is 0 to 3 and each of the four
		// replies has equal chance.
		int rand=UnityEngine.Random.Range(0,4);
		if (rand == 0) {
			MakeSound (Alright);
		} else if (rand == 1) {
			MakeSound (AsYouWish);
		} else if (rand == 2) {
			MakeSound (YesSir);
		} else {
			MakeSound (Affirmative);
		}
	}
	public void PlayerAttackSounds(){
		// rand is 0, 1 or 2, so Attack plays one time in three and EnemySpotted two times in
		// three.
		int rand=UnityEngine.Random.Range(0,3);
		if (rand == 0) {
			MakeSound (Attack);
		} else {
			MakeSound (EnemySpotted);
		}
	}
	public void DeadSound(){
		MakeSound (Dead);
	}
	public void ArrowReleaseSound(){
		MakeSound (ArrowRelease);
	}
	public void VictorySound(){
		MakeSound (Victory);
	}
	public void GameOverSound(){
		MakeSound (GameOver);
	}
	public void NoSound(){
		MakeSound (No);
	}
	public void ClickSoundEffect(){
		MakeSound (ClickSound);
	}
	public void ActionSoundEffect(){
		MakeSound (ActionSound);
	}
	public void EnemySound_WhatEffect(){
		MakeSound (EnemySound_What);
	}
	public void PlayerDieSoundEffect(){
		MakeSound (PlayerDieSound);
	}

	public AudioSource audioSource;
	void MakeSound(AudioClip originalClip){
		// The match is on the clip asset's name, so Die1 and Die2 play at 0.6 while Die3 plays at
		// full volume.
		if (originalClip.name == "Die1" || originalClip.name == "Die2") {
			audioSource.PlayOneShot (originalClip,0.6f);
		} else {
			audioSource.PlayOneShot (originalClip,1);
		}
		AudioSource.PlayClipAtPoint (originalClip, transform.position,Volume);
	}
	void MakeEnemySound(AudioClip originalClip){
		// The reopen timer is rescheduled on every call, even while the gate is closed and nothing
		// plays, so repeated calls keep pushing the reopening back.
		HandlingEnemySounds (originalClip);
		if (EnemySounds) {
			float instanceVolume=0;
			// For example, 22 gives 0.5, 25.5 gives 0.4 and 33 gives 0.3.
			if (EnemyAI.distance<20) {
				instanceVolume=1f;
			} else if(EnemyAI.distance>=20 && EnemyAI.distance<=25) {
				instanceVolume=0.5f;
			}
			else if(EnemyAI.distance>25 && EnemyAI.distance<=30) {
				instanceVolume=0.4f;
			}
			else if(EnemyAI.distance>30 && EnemyAI.distance<=35) {
				instanceVolume=0.3f;
			}
			else{
				instanceVolume=0.15f;
			}

			audioSource.PlayOneShot (originalClip,instanceVolume);
			EnemySounds = false;
		}
	}
	/// <summary>
	/// Cycles the reopen delay through 2, 3 and 4 seconds: turn 0 schedules 2 s and moves to 1, and
	/// turn 2 schedules 4 s and wraps to 0. CancelInvoke leaves only one pending reopen.
	/// </summary>
	public void HandlingEnemySounds(AudioClip originalClip){
		if (enemySoundTurn==0) {
			CancelInvoke ("EnableEnemySounds");
			Invoke ("EnableEnemySounds", 2);
		} else if (enemySoundTurn==1) {
			CancelInvoke ("EnableEnemySounds");
			Invoke ("EnableEnemySounds", 3);
		}else  {
			CancelInvoke ("EnableEnemySounds");
			Invoke ("EnableEnemySounds", 4);
		}
		enemySoundTurn++;
		if (enemySoundTurn > 2) {
			enemySoundTurn = 0;
		}
	}

	void EnableEnemySounds(){
		EnemySounds = true;
	}

	int enemySoundTurn=0;
	/// <summary>
	/// The Effect call runs HandlingEnemySounds first, and its increment is then overwritten here.
	/// As a result the lines rotate GetDown, GoThere, CircleParameter, OpenFire with gate delays of
	/// 2, 3, 4 and 4 seconds; turn 3 falls into the else branch there.
	/// </summary>
	public void DifferentEnemySound(){
		if (EnemySounds) {
			if (enemySoundTurn == 0) {
				SoundEffectsHelper.Instance.GetDownEffect ();
				enemySoundTurn = 1;
			} else if (enemySoundTurn == 1) {
				SoundEffectsHelper.Instance.GoThereEffect ();
				enemySoundTurn = 2;
			} else if (enemySoundTurn == 2) {
				SoundEffectsHelper.Instance.CircleParameterEffect ();
				enemySoundTurn = 3;
			}else{
				SoundEffectsHelper.Instance.OpenFireEffect ();
				enemySoundTurn = 0;
			}
		}
	}
	/// <summary>
	/// Cancels any pending Invoke of DifferentEnemySound on this component.
	/// </summary>
	public void CancelDifferentEnemySound(){
		CancelInvoke ("DifferentEnemySound");
	}

	int openFireTurn=0;
	public void DifferentEnemySound2(){
		if (openFireTurn == 0) {
			SoundEffectsHelper.Instance.OpenFireEffect ();
		} else {
			SoundEffectsHelper.Instance.OpenFireEffect ();
		}
		openFireTurn++;
		if (openFireTurn > 1) {
			openFireTurn = 0;
		}
		// Silences EnemyAI attacking sounds for 25 seconds; these resets are not cancelled, so
		// overlapping calls each schedule their own.
		EnemyAI.AttackingSound = false;
		Invoke ("EnableAttackingSound", 25);
	}
	void EnableAttackingSound(){
		EnemyAI.AttackingSound = true;
	}
}
