/*
 * Clones the scene object named "Bird" five times, at x from -20 to 20 and z from 5 to 35, and
 * turns off shadow receiving on each clone's flying and sitting meshes.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Birds : MonoBehaviour
{
	private GameObject bird;
	
	private int numberOfBirds;
	
	public Birds()
	{
		numberOfBirds = 5;
	}
	
	public virtual void Start()
	{
		bird = GameObject.Find("Bird");
		for (int i = 0; i < numberOfBirds; i++)
		{
			UnityEngine.GameObject newBird;
			newBird = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bird, new Vector3(20 - UnityEngine.Random.value * 40, 0.1f, 5 + UnityEngine.Random.value * 30), Quaternion.identity);
			// The unique name makes the path lookups below reach this clone's children.
			newBird.name = "Bird" + i;
			UnityEngine.GameObject flying;
			flying = GameObject.Find(newBird.name + "/Armature_Fly/Bird_Flying");
			flying.renderer.receiveShadows = false;
			UnityEngine.GameObject sitting;
			sitting = GameObject.Find(newBird.name + "/Armature_Sit/Bird_Sitting");
			sitting.renderer.receiveShadows = false;
		}
	}
}
