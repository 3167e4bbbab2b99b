/*
 * Loads the scene named TheGraveyard at start. When level index 1 arrives it enables the camera
 * fade, 3D credits and avatar scripts, then fades out the background, splash and loading renderers
 * and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class loadLevel : MonoBehaviour
{	
	public Renderer bgR;
	public Renderer splashR;
	public Renderer loadingR;
	bool fadeOut;
	float fadeStep;
	
	public loadLevel() {
		fadeStep = 1.0f;
	}
	
	public void Start() {
		Application.LoadLevel("TheGraveyard");
	}
	
	// wait until level is loaded then do this to enable game-play elements
	public void OnLevelWasLoaded(int level) {
		// Only level index 1 starts the setup and the fade; other indices change nothing here.
		if (level == 1) {
			Fade fadeScript = (Fade)GameObject.Find("Main Camera").GetComponent("Fade");
			fadeScript.enabled = true;
			
			Credits3D Credits3DScript = (Credits3D)GameObject.Find("Interface/Credits3D").GetComponent("Credits3D");
			Credits3DScript.enabled = true;
			
			AvatarControl avatarControlScript = (AvatarControl)GameObject.Find("Avatar").GetComponent("AvatarControl");
			avatarControlScript.enabled = true;
			
			AvatarAnimation avatarAnimationScript = (AvatarAnimation)GameObject.Find("Avatar").GetComponent("AvatarAnimation");
			avatarAnimationScript.enabled = true;
			
			fadeOut = true;
		}
	}
	
	public void Update() {
		if (fadeOut == true) {
			// Alpha drops by fadeStep per second, so with fadeStep 1 a fully opaque renderer
			// clears in one second.
			float thisbgR = bgR.material.color.a - Time.deltaTime * fadeStep;
			Color thisbgRA = bgR.material.color;
			thisbgRA.a = thisbgR;
			bgR.material.color = thisbgRA;
			
			float thissplashR = splashR.material.color.a - Time.deltaTime * fadeStep;
			Color thissplashRA = splashR.material.color;
			thissplashRA.a = thissplashR;
			splashR.material.color = thissplashRA;
			
			float thisloadingR = loadingR.material.color.a - Time.deltaTime * fadeStep;
			Color thisloadingRA = loadingR.material.color;
			thisloadingRA.a = thisloadingR;
			loadingR.material.color = thisloadingRA;
			
			// Only the splash alpha decides when to destroy this object, which ends the fade.
			if (splashR.material.color.a <= 0) Object.Destroy(gameObject);
		}
	}
}
