/*
 * Turns fog off while this camera renders, then back on afterwards.
 */
using UnityEngine;

[System.Serializable]
public class NoFog : MonoBehaviour 
{
	public void OnPreRender() {
		RenderSettings.fog = false;
	}
	
	public void OnPostRender() {
		RenderSettings.fog = true;
	}	
}
