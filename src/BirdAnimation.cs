/*
 * Swaps a bird between its flying and sitting meshes each frame from BirdMotion's flying flag. In
 * flight every clip runs at speed 3 and the flight sound plays at the volume read from the Sounds
 * component, starting only once that exceeds 0.5. Perched, clips run at a random speed below 0.5
 * redrawn every frame.
 */
using UnityEngine;

[System.Serializable]
public class BirdAnimation : MonoBehaviour
{
	public bool flying;
	private GameObject flyBird;
	private GameObject sitBird;
	
	private float maxSXvolume;
	public void Start ()
	{
		flyBird = GameObject.Find("/"+name+"/Armature_Fly/Bird_Flying");
		sitBird = GameObject.Find("/"+name+"/Armature_Sit/Bird_Sitting");
	}
	
	public void Update ()
	{
		var motion = (BirdMotion) GetComponent("BirdMotion");
		flying = motion.flying;
		
		
		if (flying)
		{
		flyBird.renderer.enabled=true;
		sitBird.renderer.enabled=false;

		animation["Fly"].speed = 3;
		foreach (AnimationState state in animation) state.speed = 3;
		
		var SXscript = (Sounds) GameObject.Find("Sounds").GetComponent("Sounds");
		maxSXvolume = SXscript.maxSXvolume;
		
		if (maxSXvolume > 0.5f)
		{
		if (!audio.isPlaying) audio.Play();
		}
		audio.volume = maxSXvolume;
		} else {
		flyBird.renderer.enabled=false;
		sitBird.renderer.enabled=true;
		var idle = Random.value*0.5f;
		
		animation["Poses"].speed = idle;
		foreach (AnimationState state in animation) state.speed = idle;
		
		// A perched bird stops its flight sound whatever the volume it last read in flight.
		if (audio.isPlaying) audio.Stop();
		}
	}
}
