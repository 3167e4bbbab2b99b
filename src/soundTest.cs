/*
 * Each left click plays the first SoundsInSpace clip at full volume at the avatar.
 */
using UnityEngine;

[System.Serializable]
public class soundTest : MonoBehaviour
{
	public SoundsInSpace mySounds;
	public Transform avatarT;
	
	public void Update() {
		if (Input.GetMouseButtonDown(0)) {
			mySounds.PlayAudioClip((AudioClip)mySounds.sounds[0], avatarT.position, 1.0f);	
		}
	}
}
