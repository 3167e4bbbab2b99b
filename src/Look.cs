using UnityEngine;

[System.Serializable]
public class Look : MonoBehaviour
{
	public int 	readyToSit = 1;
	public int 	headRot = 100; //d changed to int re resolution and legibility of outcome for looking down at any given height

	public void LateUpdate() {
		// Rotates by headRot degrees about x every frame, so the turn accumulates rather than
		// setting an angle.
		transform.Rotate(headRot, 0, 0);
	}
}
