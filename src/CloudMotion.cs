/*
 * Scrolls the floor's main texture offset with elapsed time; with the default speeds the offset is
 * (2, 1) after 100 s.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudMotion : MonoBehaviour
{
	public float scrollSpeedX;
	
	public float scrollSpeedY;
	
	public GameObject floor;
	
	public CloudMotion()
	{
		scrollSpeedX = 0.02f;
		scrollSpeedY = 0.01f;
	}
	
	public virtual void Update()
	{
		float offsetX;
		offsetX = Time.time * scrollSpeedX;
		float offsetY;
		offsetY = Time.time * scrollSpeedY;
		floor.renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
	}
}
