using UnityEngine;

[System.Serializable]
public class SoundsInSpace : MonoBehaviour
{	
	Transform	centerPos;
	public int 	spaceRadius;
	public float silentTime;
	public int 	interval; // the sound objects will check if they need to play every x seconds
	public float probability; // chance of playing the next time they check
	
	public Transform avatar;
	public int 	silentDistance; // distance from the center at which the sound is silent
	public float volumeFactor; // for weighting in combination with distance
	public float distanceFactor;
	
	public AudioClip 	sound1;
	public AudioClip 	sound2;
	public AudioClip 	sound3;
	public AudioClip 	sound4;
	public AudioClip 	sound5;
	public AudioClip 	sound6;
	public AudioClip 	sound7;
	public AudioClip 	sound8;

	public UnityScript.Lang.Array 		sounds;
	
	public string 	soundName; // keep this so that no object can play sounds from another and 2 objects can't play sounds at the same time
	public float 	soundVolume;
	float 			volumeVelocity;
	float 			volumeDamp = 2.0f;
	public float 	targetVolume;
	
	Sounds 			soundsScript;
	
	public SoundsInSpace() {
		spaceRadius = 20;
		interval = 3;
		probability = 0.5f;
		silentDistance = 20;
		volumeFactor = 1.0f;
		distanceFactor = 1.0f;
		soundName = "none";
		volumeDamp = 2.0f;
	}
	
	public void Start() {
		// Takes the object name at start, replacing the constructor default.
		soundName = name;
		centerPos = transform;
		// Holds all eight slots; an unassigned slot yields a null clip when picked.
		sounds = new UnityScript.Lang.Array (new object[] {sound1, sound2, sound3, sound4, sound5, sound6, sound7, sound8});
		
		soundsScript = (Sounds)GameObject.Find("Sounds").GetComponent("Sounds");
	}

	public void Update() {
		// Follows the ducked soundscape level from Sounds, eased over volumeDamp seconds.
		targetVolume = soundsScript.maxSXvolume;
		soundVolume = Mathf.SmoothDamp(soundVolume, targetVolume, ref volumeVelocity, volumeDamp);
		
		silentTime += Time.deltaTime;
		// Checks once per interval; a sound plays with chance probability, default 0.5 every 3
		// seconds.
		if (silentTime > interval) {
			if (Random.value < probability) {
				// select a sound at random
				int randomSoundID = (int)Mathf.Floor(Random.value * sounds.length);
				AudioClip thisSound = (AudioClip)sounds[randomSoundID];
				// place within the boundaries of space
				Vector3 soundPos = centerPos.position + Random.insideUnitSphere * spaceRadius;
				// check the distance from the center			
				float centerDist = Mathf.Abs(avatar.position.z-centerPos.position.z); // the distance from the center along z
				// calculate volume based on distance from the center
				distanceFactor = Mathf.Clamp01((silentDistance - centerDist)/silentDistance);
				// ensure that if distance of higher than distance:0 that it won't play due to ugly clicks 
				if (distanceFactor > 0) {
					PlayAudioClip(thisSound, soundPos, (soundVolume * distanceFactor * volumeFactor));
				}
			}
			// Resets whether or not a sound played, so the next check waits a full interval.
			silentTime = 0;
		}
	}
	
	
	// this function plays the clip through a one-shot source
	public void PlayAudioClip(AudioClip clip, Vector3 position, float volume){
		// Volume is fixed when the clip starts; later changes to soundVolume don't affect it.
		AudioSource.PlayClipAtPoint(clip, position, volume);
	}
	
	// old version of the function to play a sampled audioclip							
	public AudioSource OLDPlayAudioClip(AudioClip clip, Vector3 position, float volume){
		// store properties of the audio source to be created
		GameObject tempGO = new GameObject("One shot audio"); // create the temp object
		tempGO.transform.position = position; // set its position
		AudioSource audioSource = (AudioSource)tempGO.AddComponent(typeof(AudioSource)); // add an audio source
		audioSource.clip = clip; // define the clip
		audioSource.volume = volume;
		audioSource.Play(); // start the sound
		// The temporary object is removed after the clip length.
		Destroy(tempGO, clip.length); // destroy object after clip duration
		return audioSource; // return the audiosource incase we need to stop it before the end of the clip
	}
	
	public void oldSoundObjectFunction() {
		// Chance scaled by deltaTime makes probability roughly a per-second rate.
		if ((audio.isPlaying != true) && (Random.value < probability * Time.deltaTime)) {
			transform.position = centerPos.position + Random.insideUnitSphere * spaceRadius;
			audio.Play();
		}
		// get the main sounds volume
		targetVolume = soundsScript.maxSXvolume;
		audio.volume = Mathf.SmoothDamp(audio.volume, targetVolume, ref volumeVelocity, volumeDamp);
	}
	
}
