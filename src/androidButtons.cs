using UnityEngine;
using System.Diagnostics; //See below for android backbutton

[System.Serializable]
public class androidButtons : MonoBehaviour
{
	public Instructions instructionsScript; 
	
	public void Update() {
		//android only to catch back and menu button press
		if(Input.GetKeyUp(KeyCode.Escape)) {                                  
		instructionsScript.BackButtonPressed();
		}else if(Input.GetKeyUp(KeyCode.Menu)){
			instructionsScript.MenuButtonPressed();
		} 
	}
	
	// if android "back" button is pressed
	//This is for android quitting
	public void QuitGame() {
	    // Quit the game when Android back button is hit
	    if(!Application.isEditor){
	        // Kills the process outright rather than going through Application.Quit; skipped in
	        // the editor.
	        Process.GetCurrentProcess().Kill();
	    }
	}
}
