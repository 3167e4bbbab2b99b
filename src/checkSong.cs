/*
 * Reports whether the attached audio's clip is strictly between its start and end.
 */
using UnityEngine;

[System.Serializable]
public class checkSong : MonoBehaviour
{	
	bool audioPlaying;
	
	public bool songIsPlaying() {
		audioPlaying = (audio.time > 0) && (audio.time < audio.clip.length);
		return audioPlaying;
	}
}
