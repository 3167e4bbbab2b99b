using UnityEngine;

[System.Serializable]
public class Parent : MonoBehaviour
{
	public Transform myParent;
	public float xOffset;
	public float yOffset;
	public float zOffset;
	
	public bool lateUpdate;
	public bool fullParent;
	
	public void Update()
	{
		// Exactly one of Update or LateUpdate moves the child, chosen by lateUpdate.
		if (!lateUpdate) MoveChild();
	}
	public void LateUpdate()
	{
		if (lateUpdate) MoveChild();
	}
	public void MoveChild()
	{
		// With fullParent the offsets are ignored and the child is reparented every frame.
		if (fullParent) {
			transform.parent = myParent;
		} else {
			//d added offset var to solve issue with feet in ground with 'center' character object
			transform.position = myParent.transform.position - new Vector3(xOffset, yOffset, zOffset);
		}
	}	
}
