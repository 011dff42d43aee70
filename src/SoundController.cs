/*
 * Drives the car's looping engine sound and its one-shot effects through the shared audio manager.
 * Start registers with the singleton, opens the engine source and subscribes to the lose, landing,
 * pause, score and unpause events. While the controller is active, Update retunes pitch and volume
 * every frame from the car's state and horizontal speed. Nitro keeps one looping source alive
 * while pickups stack, and a coroutine removes it after the last timed pickup.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour {

	bool isActive;

	public AudioClip nitroEffect;
	public AudioClip nitroExplode;
	bool hasNitro;
	AudioSource nitroAudioSource;

	public AudioClip explodeClip;
	public float explodeVolume;
	public AudioClip hitClip;
	public float hitVolume;
	public AudioClip groundClip;
	public float groundVolume;

	public AudioClip engineClip;
	public float engineVolume;
	AudioSource engineAudioSource;
	CarController carController;
	public float engineVolumeWhileFlying;

	public float carSpeedForMaxVolume;
	
	public float idlePitch;
	public float flyingPitch;
	public float accPitch;
	public float reverPitch;
	public float brakePitch;

	//para cada nuevo pitch si hay un cambio de pitch
	public float idlePitchSpeed;
	public float flyingPitchSpeed;
	public float accPitchSpeed;
	public float brakingPitchSpeed;
	public float reversePitchSpeed;

	float pitchSpeed;

	float currentPitch;
	float nextPitch;

	float currTime;

	void Start () {
	SingletonManager.Instance.soundController=this;

		isActive =true;

		engineAudioSource = SingletonManager.Instance.audioManager.Play(engineClip,transform,engineVolume, true);
		currentPitch=idlePitch;
		nextPitch=idlePitch;

		LevelController lvlController=FindObjectOfType<LevelController>();
		lvlController.onLoseGame +=DestroySoundEngine;

		carController =GetComponent<CarController>();
		carController.onLanding+=PlayLandingSound;
		GUIController guiController = FindObjectOfType <GUIController>();
		guiController.pauseAction += PauseSound;
		// Showing the score pauses the engine the same way pausing does, and only unPauseAction
		// turns it back on.
		guiController.enableScore+= PauseSound;
		guiController.unPauseAction+=RestartSound;
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			// This restarts the loop if something stopped it. While the controller is inactive the
			// source is paused instead, so it resumes where it left off.
			if(engineAudioSource != null && !engineAudioSource.isPlaying)
				engineAudioSource.Play();

			CheckCarState();
		}else if(engineAudioSource != null){
			engineAudioSource.Pause();
		}
	}

	void CheckCarState(){
		float currSpeed=Mathf.Abs(carController.myRB.velocity.x);
		bool isFlying=carController.currentWheelsPlace == CarController.WheelsPlace.flying;

		if(isFlying){
			nextPitch=flyingPitch;
			pitchSpeed=flyingPitchSpeed;
		}else{
			switch(carController.currentCarState){
			case CarController.CarState.outOfControl:
				nextPitch=idlePitch;
				pitchSpeed=idlePitchSpeed;
				break;
			case CarController.CarState.idle:
				nextPitch=idlePitch;
				pitchSpeed=idlePitchSpeed;
				break;
			case CarController.CarState.accelerate:
				nextPitch=accPitch;
				pitchSpeed=accPitchSpeed;
				break;
			case CarController.CarState.braking:
				nextPitch=brakePitch;
				pitchSpeed=brakingPitchSpeed;
				break;
			case CarController.CarState.reverse:
				nextPitch=reverPitch;
				pitchSpeed=reversePitchSpeed;
				break;
			default:
				break;
			}
		}



		// currTime is the Lerp factor and grows by deltaTime*pitchSpeed each frame, so the pitch
		// closes in faster as the move goes on. It resets to 0 only once the pitch is within 0.01
		// of the target. Example: moving from 1.0 to 2.0 with currTime at 0.5 gives a pitch of
		// 1.5.
		if(Mathf.Abs(nextPitch-currentPitch)>0.01f){
			currentPitch= Mathf.Lerp(currentPitch,nextPitch,currTime);
			currTime+=Time.deltaTime*pitchSpeed;
		}else{
			currTime=0;
		}

		if(engineAudioSource){
			// Volume scales linearly with speed up to carSpeedForMaxVolume and then stays at full.
			// With a limit of 20, a speed of 5 gives 0.25. A limit of zero or less turns the
			// scaling off.
			float carVolumeMultiplier= carSpeedForMaxVolume>0f? Mathf.Min(currSpeed/carSpeedForMaxVolume,1): 1f;

			engineAudioSource.volume=(isFlying? engineVolumeWhileFlying: engineVolume)*carVolumeMultiplier;
			engineAudioSource.pitch=currentPitch;
		}
	}

	void PlayLandingSound(){
		if (SingletonManager.Instance.levelController.currentLevelState == LevelController.LevelState.playing){

			SingletonManager.Instance.audioManager.Play(groundClip,transform.position,groundVolume,false);
		}
	}
	/// <summary>
	/// Mutes and destroys the engine source; the null checks in Update and CheckCarState then leave
	/// the engine silent.
	/// </summary>
	void DestroySoundEngine(){
		engineAudioSource.volume=0;
		Destroy(engineAudioSource.gameObject);
	}

	public void PlayExplodeCar(){
		SingletonManager.Instance.audioManager.Play(explodeClip,transform.position,explodeVolume,false);
	}

	public void PlayHitCar(){
		if(isActive){
			SingletonManager.Instance.audioManager.Play(hitClip,transform.position,hitVolume,false);
		}
	}
	
	/// <summary>
	/// A positive duration marks a timed pickup. It plays the burst and restarts the removal
	/// countdown, so a later pickup extends the effect. Without a duration, only the first pickup
	/// plays the burst.
	/// </summary>
	public void PlayNitroSound(float duration=0){
		if(duration>0){ 
			SingletonManager.Instance.audioManager.Play(nitroExplode,transform.position,false);
			StopCoroutine("DestroyNitroSound");
			StartCoroutine("DestroyNitroSound",duration);
		}else if(!hasNitro){
			//se recogio el primer power up. poner el sonido de explosion
			SingletonManager.Instance.audioManager.Play(nitroExplode,transform.position,false);
		}
		
		// The looping nitro source is created only once and is reused while hasNitro stays true.
		if(!hasNitro){
			nitroAudioSource=SingletonManager.Instance.audioManager.Play(nitroEffect,transform.position,true);
			
		}
		hasNitro=true;
	}
	
	public IEnumerator DestroyNitroSound(float duration =0){
		yield return new WaitForSeconds(duration);
		// Clearing hasNitro makes the next pickup create a fresh loop.
		DestroyImmediate(nitroAudioSource.gameObject);
		hasNitro=false;
	}


	void RestartSound(){
		isActive=true;
	}

	void PauseSound(){
		isActive=false;
	}
}
