using UnityEngine;

[System.Serializable]
public class SoundsFromCity : MonoBehaviour
{
	public float stillTime;
	public int interval;
	
	public SoundsFromCity() {
		interval = 5;
	}
	
	public void Update() {
		stillTime += Time.deltaTime;
		
		// Every interval seconds the sound jumps to x between 100 and 200 on a random side; y and
		// z stay.
		if (stillTime > interval) {
			// chose a random distance from the center
			float dist = 100 + Random.Range(0, 100);
			// choose a random direction, positive or negative
			float dir;
			if (Random.value < 0.5f) {
				dir = 1;
			} else {
				dir = -1;
			}
			// move the sound
			float finalDist = dist * dir;
			Vector3 soundPos = transform.position;
			// Sets absolute x, not an offset from the current position.
			soundPos.x = finalDist;
			transform.position = soundPos;
			stillTime = 0;
		}
	}
}
