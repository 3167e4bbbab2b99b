/*
 * Flies a bird between perch spots tagged "spot". Start gathers those spots, makes a target object
 * for this bird alone and picks a first destination. Update moves the bird along an arc toward
 * that target. On landing, selectTarget picks and offsets the next destination and resets the
 * flight state, and the bird then waits a random time before it takes off again.
 */
using System;
using UnityEngine;

[Serializable]
public class BirdMotion : MonoBehaviour
{
	public float birdSpeed;
	
	private UnityScript.Lang.Array targets;
	
	private Transform target;
	
	public float dist;
	
	public bool flying;
	
	public int randomSpot;
	
	public float startY;
	
	public float endY;
	
	public Vector3 startSpot;
	
	public float stretch;
	
	public float topY;
	
	public float waydone;
	
	public float fraction;
	
	public float flightTop;
	
	public BirdMotion()
	{
		birdSpeed = 3f;
		targets = new UnityScript.Lang.Array();
		flying = true;
		startSpot = new Vector3(0f, 0f, 0f);
	}
	
	public virtual void Start()
	{
		UnityEngine.GameObject[] spots;
		spots = GameObject.FindGameObjectsWithTag("spot");
		for (int i = 0; i < spots.Length; i++)
		{
			targets.Push(spots[i].transform);
		}
		target = new GameObject(name + " target").transform;
		selectTarget();
	}
	
	public virtual void Update()
	{
		if (flying)
		{
			dist = Vector3.Distance(target.position, transform.position);
			float step;
			// The flight takes stretch*0.3 seconds whatever the frame rate, so a 10-unit hop lasts
			// 3 seconds.
			step = Time.deltaTime / (stretch * 0.3f);
			fraction = Mathf.Clamp01(fraction + step);
			transform.position = Vector3.Lerp(startSpot, target.position, fraction);
			// sin(fraction*pi) is 0 at both ends and 1 halfway, so at mid-flight the bird is
			// flightTop above the straight line between the heights.
			waydone = Mathf.Sin(fraction * Mathf.PI);
			float y;
			y = Mathf.Lerp(startY, endY, fraction) + waydone * flightTop;
			Vector3 position;
			position = transform.position;
			position.y = y;
			transform.position = position;
			transform.LookAt(target);
			// dist is measured before this frame's move, so landing is seen a frame after arrival.
			// Snapping first makes selectTarget take the exact perch as the next startSpot.
			if (!(dist >= 0.05f))
			{
				transform.position = target.position;
				selectTarget();
				flying = false;
			}
		}
		else if (!(UnityEngine.Random.value >= 0.2f * Time.deltaTime))
		{
			// While perched, the chance of taking off is 0.2*deltaTime per frame, so the bird
			// leaves about once every 5 seconds on average.
			flying = true;
		}
	}
	
	public virtual void selectTarget()
	{
		int previousSpot;
		previousSpot = randomSpot;
		// A repeated draw moves to the next index and wraps to 0, so with two or more spots the
		// bird always changes perch. With three spots and 2 drawn twice, it goes to 0.
		randomSpot = UnityEngine.Random.Range(0, targets.length);
		if (previousSpot == randomSpot)
		{
			if (randomSpot >= targets.length - 1)
			{
				randomSpot = 0;
			}
			else
			{
				randomSpot++;
			}
		}
		Transform spot = (Transform)targets[randomSpot];
		target.position = spot.position;
		target.localScale = spot.localScale;
		float x;
		// The random offset goes into this bird's own target, a copy of the spot, so the perch
		// itself stays where it is.
		x = target.position.x + UnityEngine.Random.Range(0f - target.localScale.x, target.localScale.x);
		Vector3 position;
		position = target.position;
		position.x = x;
		target.position = position;
		float z;
		z = target.position.z + UnityEngine.Random.Range(0f - target.localScale.z, target.localScale.z);
		Vector3 position2;
		position2 = target.position;
		position2.z = z;
		target.position = position2;
		startY = transform.position.y;
		endY = target.position.y;
		topY = startY + 2;
		startSpot = transform.position;
		stretch = Vector3.Distance(target.position, startSpot);
		fraction = 0;
		flightTop = UnityEngine.Random.Range(0.5f, 2f);
	}
}
