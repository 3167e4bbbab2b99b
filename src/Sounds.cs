/*
 * Mixes four ambience loops from the avatar's z position, and ducks the whole soundscape while the
 * avatar's theme plays. Update eases the shared ceiling maxSXvolume, which SoundsInSpace also
 * reads, then soundScape turns z into inside and center levels and eases each source toward its
 * share. Start must find the objects by name before Update runs.
 */
using UnityEngine;

[System.Serializable]
public class Sounds : MonoBehaviour
{
	AudioSource 	AmbienceInside;
	AudioSource 	AmbienceOutside;
	AudioSource 	AmbienceCenter;
	AudioSource 	AmbienceWind;
	public Transform avatarLocation;
	public float 	insideLevel;
	public float 	centerLevel;
	public float 	outsidePosition = 40.0f;
	public float 	insidePosition = 32.0f;
	public float 	centerStartPosition = 15.0f;
	public float 	centerPosition = 5.0f;
	float 			dampVelocity;
	float 			outsideVelocity;
	float 			centerVelocity;
	public float 	soundDamp = 0.1f;
	AudioSource     song;
	float           volumeVelocity;
	float           volumeDamp = 2.0f;
	float           targetVolume =1.0f;
	float 			windVelocity;
	public float    maxSXvolume;
	float 			windTime;
	float 			windRandom;
	
	public void Start() {
		AmbienceOutside = (AudioSource)GameObject.Find("AmbienceOutside").GetComponent(typeof(AudioSource));
		AmbienceInside = (AudioSource)GameObject.Find("AmbienceInside").GetComponent(typeof(AudioSource));
		AmbienceCenter = (AudioSource)GameObject.Find("AmbienceCenter").GetComponent(typeof(AudioSource));
		AmbienceWind = (AudioSource)GameObject.Find("AmbienceWind").GetComponent(typeof(AudioSource));
		
		// get the main theme
		song =   (AudioSource)GameObject.Find("Avatar").GetComponent(typeof(AudioSource));
		}

	public void Update() {
		float targetSoundscapeVol;
		if (song.isPlaying) {
			// While the theme plays, the target is one minus its volume but never below 0.2; a
			// song volume of 0.9 gives 0.2.
			targetSoundscapeVol = Mathf.Clamp(1-song.volume, 0.2f, 1);
			volumeDamp = 1.0f;
		} else {
			targetSoundscapeVol = 1.0f;
			volumeDamp = 0.5f;
		}
		// Moves maxSXvolume toward the target by half of deltaTime per frame rather than jumping
		// to it.
		maxSXvolume = Mathf.Lerp(maxSXvolume, targetSoundscapeVol, Time.deltaTime * 0.5f);
		soundScape();
	}
	
	public void soundScape() {
		// With the defaults this ramps from 0 at z 40 to 1 at z 32; z 36 gives (40-36)/8 = 0.5.
		insideLevel = Mathf.Clamp01((outsidePosition - avatarLocation.position.z) / (outsidePosition - insidePosition));
		// Same ramp from z 15 to z 5; z 10 gives 0.5.
		centerLevel = Mathf.Clamp01((centerStartPosition - avatarLocation.position.z) / (centerStartPosition - centerPosition));
		
		float outsideLevel = Mathf.Clamp01((1-insideLevel)) * maxSXvolume; 
		// Peaks at a fifth of the ceiling once inside, then fades as centerLevel rises.
		float centerVolume = (insideLevel * (1-centerLevel)) * maxSXvolume * 0.2f;
		float avatarCenterVolume = centerLevel * maxSXvolume * 0.1f;
		
		// Each ambience layer eases with its own velocity.
		AmbienceInside.volume = Mathf.SmoothDamp(AmbienceInside.volume, centerVolume, ref dampVelocity, soundDamp);
		AmbienceOutside.volume = Mathf.SmoothDamp(AmbienceOutside.volume, outsideLevel, ref outsideVelocity, soundDamp);
		AmbienceCenter.volume = Mathf.SmoothDamp(AmbienceCenter.volume, avatarCenterVolume, ref centerVelocity, soundDamp);
		
		// random wind gusts if not in the center
		windTime += Time.deltaTime;
		// A new random gust level between 0 and 0.4 is picked every five seconds.
		if (windTime > 5) {
			windRandom = Random.Range (0, 0.4f);
			windTime = 0;
		}
		// Subtracting centerLevel silences the wind near the center.
		float windVol = Mathf.Clamp01(((centerVolume * 0.2f) + windRandom) * maxSXvolume - centerLevel);
		// Wind eases with a one second smooth time, slower than the other layers' soundDamp.
		AmbienceWind.volume = Mathf.SmoothDamp(AmbienceWind.volume, windVol, ref windVelocity, 1);
	}
}
