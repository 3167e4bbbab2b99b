/*
 * Strips shadow casting and receiving from every child renderer at start.
 */
using UnityEngine;

[System.Serializable]
public class Shadows : MonoBehaviour
{	
	public void Start()
	{
		Component[] comps = gameObject.GetComponentsInChildren(typeof(Renderer));
		for (int i = 0; i < comps.Length; ++i) {
			Renderer child = (Renderer)comps[i];
			child.renderer.castShadows = false;
			child.renderer.receiveShadows = false;
		}
		
		// Runs after the loop, so tagged objects receive shadows again, even among these children.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("receive shadows");			
		for (int j = 0; j < gos.Length; ++j) gos[j].renderer.receiveShadows = true;
	}
}
