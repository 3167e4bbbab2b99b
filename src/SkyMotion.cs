/*
 * Scrolls the skybox material's texture along x each frame.
 */
using UnityEngine;

[System.Serializable]
public class SkyMotion : MonoBehaviour
{
	public float 	scrollSpeed;
	public Material theSkybox;
	public float 	offset;
	
	public SkyMotion() {
		scrollSpeed = 0.5f;
	}
	
	public void Update() {
		// Not scaled by deltaTime, so scroll speed follows frame rate.
		offset += scrollSpeed;
		theSkybox.mainTextureOffset = new Vector2(offset, 0);
	}
}
