/*
 * Crossfades random overlay textures between two renderers while a close-up is visible. Update
 * shows both renderers only when closeUpAlpha is above zero, then switchMachine may load a new
 * texture into the hidden renderer and fadeMachine eases the alphas toward it. showDeadOverlay
 * must run as a coroutine; it loads the dead texture and stops further switching.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fadeTextures : MonoBehaviour
{
	public Texture[] 	overlayTextures;
	public Texture 		deadTexture;
	
	public Death 		deathScript;
	public CloseUpInWorld 		closeUpScript;
	
	public Renderer 	yourRenderer;
	Renderer 			myRenderer;
	
	bool 				currentRendererIsMe = true;
	
	float 				switchTime;
	float 				switchVal = 20.0f;
	
	float 				myAlpha = 1.0f;
	float 				yourAlpha;
	float 				myRendererAlphaTarget = 1.0f;
	float 				fadeSpeed = 1.0f;
	
	public bool 		switching = true;
	
	public void Start() {
		myRenderer = renderer;
	}

	public void Update() {
		// if close up is visible
		if (closeUpScript.closeUpAlpha > 0) { 
			myRenderer.enabled = true;
			yourRenderer.enabled = true;
			if (switching == true) {
				switchMachine();
			}
			fadeMachine();
		} else {
			myRenderer.enabled = false;
			yourRenderer.enabled = false;
		}
	}
	
	public void switchMachine() {
		// Once switchTime passes, each frame has a 40% chance, so a switch follows within a few
		// frames and the next waits 20 seconds; nothing switches after death.
		if ((deathScript.dead == false) && (Time.time > switchTime) && (Random.value < 0.4f)) {
			Texture myNewTexture = null;
			// random overlay
			myNewTexture = overlayTextures[Random.Range(0, overlayTextures.Length)];
			switchTextures(myNewTexture);
			switchTime = Time.time + switchVal;
		}
		
	}
	
	public void fadeMachine() {
		// mixing function
		myAlpha -= (myAlpha - myRendererAlphaTarget) * fadeSpeed * Time.deltaTime;
		// The two alphas sum to 1, so one layer fades in as the other fades out.
		yourAlpha = 1 - myAlpha;
		// close up fade
		float myNewAlpha = myAlpha * closeUpScript.closeUpAlpha;
		Color thisMaterialColourMe = myRenderer.material.color;
		thisMaterialColourMe.a = myNewAlpha;
		myRenderer.material.color = thisMaterialColourMe;
		
		float yourNewAlpha = yourAlpha * closeUpScript.closeUpAlpha;
		Color thisMaterialColourYou = yourRenderer.material.color;
		thisMaterialColourYou.a = yourNewAlpha;
		yourRenderer.material.color = thisMaterialColourYou;
		
	}
	
	/// <summary>
	/// The texture goes to whichever renderer is not currently shown, then startFade turns the fade
	/// toward it.
	/// </summary>
	public void switchTextures(Texture newTexture) {
		if (currentRendererIsMe) {
			yourRenderer.material.mainTexture = newTexture;
			currentRendererIsMe = false;
		} else {
			myRenderer.material.mainTexture = newTexture;
			currentRendererIsMe = true;
		}
		startFade();
	}
	
	public void startFade() {
		if (currentRendererIsMe) {
			myRendererAlphaTarget = 1.0f;
		} else {
			myRendererAlphaTarget = 0.0f;
		}
	}
	
	// wait 10 seconds until switching to the final noisy texture
	public IEnumerator showDeadOverlay ()
	{
		 yield return new WaitForSeconds (10);
		 switchTextures(deadTexture);
		 switching = false;
    }
}
