/*
 * Picks a bird's textures once at start: 30% redbreast, then half the remaining 70% (35% overall)
 * sparrow, and the other 35% keep the materials' current textures; the meshes are found by path
 * under a root object named like this one.
 */
using UnityEngine;

[System.Serializable]
public class BirdAppearance : MonoBehaviour
{
	public Texture redbreastFlyTX;
	public Texture redbreastSitTX;
	public Texture sparrowFlyTX;
	public Texture sparrowSitTX;
	
	public void Start ()
	{
		GameObject flyBird = GameObject.Find("/"+name+"/Armature_Fly/Bird_Flying");
		GameObject sitBird = GameObject.Find("/"+name+"/Armature_Sit/Bird_Sitting");
		
		if (Random.value < 0.3f)
		{
			flyBird.renderer.material.mainTexture = redbreastFlyTX;
			sitBird.renderer.material.mainTexture = redbreastSitTX;
		} else
		{
			if (Random.value < 0.5f)
			{
			flyBird.renderer.material.mainTexture = sparrowFlyTX;
			sitBird.renderer.material.mainTexture = sparrowSitTX;
			}
		}
	}
	
	public void Update ()
	{
	}
	
}
