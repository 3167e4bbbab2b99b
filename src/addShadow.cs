/*
 * Spawns one copy of the shadow prefab, lying flat at 90 degrees about x, parented under
 * shadowParentT.
 */
using UnityEngine;

[System.Serializable]
public class addShadow : MonoBehaviour
{	
	public GameObject shadow;
	public Transform shadowParentT;
	
	public void Start() {
		// create shadows
		var thisShadow = (GameObject)Object.Instantiate(shadow, shadowParentT.transform.position, Quaternion.Euler(new Vector3(90, 0, 0)));
		thisShadow.transform.parent = shadowParentT;
	}
}
