using UnityEngine;

[System.Serializable]
public class Look : MonoBehaviour
{
	public int 	readyToSit = 1;
	public int 	headRot = 100; //d changed to int re resolution and legibility of outcome for looking down at any given height

	public void LateUpdate() {
		// Sets the tilt to headRot degrees about x every frame, so the angle holds rather than
		// accumulating.
		transform.localEulerAngles = new Vector3(headRot, 0, 0);
	}
}
