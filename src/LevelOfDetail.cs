using UnityEngine;

[System.Serializable]
public class LevelOfDetail : MonoBehaviour
{
	public int    numberOfChildren;
	public Transform mainCamera;
	public float  cameraZ;
	MeshFilter[] childMeshes;
	Transform[] childTransforms;
	UnityScript.Lang.Array childObjects;
	public bool   alwaysVisible;
	
	public void Start() {
		childMeshes = GetComponentsInChildren<MeshFilter>();
	  childTransforms = System.Array.ConvertAll(childMeshes, mesh => mesh.transform);
	}
		
	public void Update() {
		//.d get all my children
		numberOfChildren = 0;
		// Hides any mesh more than 20 units behind the camera along z, unless it is tagged
		// "receive shadows".
		cameraZ = mainCamera.position.z;
		foreach (Transform i in childTransforms) {
			// The Transforms are the MeshFilters' own, so the two arrays line up index for index.
			MeshFilter thisChild = childMeshes[numberOfChildren];
			alwaysVisible = thisChild.CompareTag ("receive shadows");
			if (!alwaysVisible && (cameraZ - i.position.z > 20)) { //d not a very efficient way to check for this
				thisChild.renderer.enabled = false;
			} else {
				thisChild.renderer.enabled = true;
			}
			numberOfChildren++;
		}
	}
}
