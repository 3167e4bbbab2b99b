using UnityEngine;

[System.Serializable]
public class fixedRotation : MonoBehaviour
{
	public Vector3 rotationTarget;
	Transform myT;
	
	public fixedRotation() {
		rotationTarget = new Vector3(90, 0, 0);
	}
	
	public void Start() {
		myT = transform;
	}
		
	public void LateUpdate() {
		// Reasserted in LateUpdate to override any rotation applied earlier in the frame.
		myT.rotation = Quaternion.Euler(rotationTarget);
	}
}
