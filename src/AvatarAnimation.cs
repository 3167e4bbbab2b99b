/*
 * Runs the avatar's animation states each frame from the drag values AvatarControl exposes:
 * walking with varying walk clips, backing, halting, idling, turning, and sitting once it stands
 * aligned at the bench long enough. sitting holds the state: 0 standing, 1 seated, -1 getting up.
 * While seated an audio clip fades in after songStart seconds and breathing speed varies; standing
 * fades the clip out. LateUpdate turns the head after the animated pose is applied.
 */
using UnityEngine;

[System.Serializable]
public class AvatarAnimation : MonoBehaviour
{
	public Transform bench;
	private float myAngle = 66.6f;
	private float sitAngle = 0.01f; 
	public int sitting;
	private float waitTime;
	private float sitDelay = 3;
	public float sitTime;
	public float songTime;
	private float smoothFactor = 3.0f;
	private float xDiff = 66.6f;
	private float zDiff = 66.6f;
	public float readyToSit;
	public float headRot = 70;
	public float lookFactor;
	
	private float walkTime;
	private float idleTime;
	private UnityScript.Lang.Array walks;
	public string currentWalk = "nothing";
	public float currentWalkNum;
	
	private float yVelocity;
	private float lookVelocity;
	private float songVelocity;

	public GameObject head;
	
	public float songVolume;
	public float songMaxVolume = 0.7f;
	public int songStart = 5;
	public bool songHasPlayed;
	
	public float idleMotionTime;
	
	public GameObject avatar;

	public bool debugLog;

private float breatheLoop;
private float breatheInterval = 3;
public float breatheSpeed = 1;
public float breatheTarget;
private float breatheVelocity;
public float breatheTime = 1;

    AvatarControl controlScript;

	public AvatarAnimation()
	{
		breatheTarget = breatheSpeed;
	}

	public void Start ()
	{

controlScript = (AvatarControl) GetComponent("AvatarControl");

walks = new UnityScript.Lang.Array("walk normal","walk head up","walk head down");
startWalk();


		avatar.animation.wrapMode = WrapMode.Loop;
		// Layer 1 holds one-shot poses above the looping base layer, while "get up" and "die" sit
		// on layer 2 to override them; ClampForever holds the last frame until something is
		// crossfaded over it.
		avatar.animation["sit down"].wrapMode = WrapMode.ClampForever;
		avatar.animation["sit down"].layer = 1;
		avatar.animation["get up"].wrapMode = WrapMode.ClampForever;
		avatar.animation["get up"].layer = 2;
		avatar.animation["halt"].wrapMode = WrapMode.ClampForever;
		avatar.animation["halt"].layer = 1;
		avatar.animation["empty"].wrapMode = WrapMode.ClampForever;
		avatar.animation["empty"].layer = 1;
		avatar.animation["idle1"].wrapMode = WrapMode.ClampForever;
		avatar.animation["idle1"].layer = 1;
		avatar.animation["idle2"].wrapMode = WrapMode.ClampForever;
		avatar.animation["idle2"].layer = 1;		
		avatar.animation["sit1"].wrapMode = WrapMode.ClampForever;
		avatar.animation["sit1"].layer = 1;
		avatar.animation["sit2"].wrapMode = WrapMode.ClampForever;
		avatar.animation["sit2"].layer = 1;

		avatar.animation["turn left"].speed = 2;
		avatar.animation["turn right"].speed = 2;
		avatar.animation["dead"].wrapMode = WrapMode.Once;
		avatar.animation["die"].wrapMode = WrapMode.Once;
		avatar.animation["die"].layer = 2;

		avatar.animation.Stop();
		avatar.animation.Play("idle");
	}
	
	public void Update ()
	{
		walkTime += Time.deltaTime;
		// Cleared each frame and set to 1 again only by the bench-alignment check below, so
		// LateUpdate's head turn eases back as soon as alignment is lost.
		readyToSit = 0;
		
		if (sitting == 1)
		{
			irregularBreathe();
			if (debugLog) Debug.Log("sitting");
			sitTime += Time.deltaTime;
			if (sitTime > 1)
			{
				if (avatar.animation.IsPlaying("sit down"))
				{
					if (debugLog) Debug.Log("adding sit");
				avatar.animation.CrossFade("sit");
				}
			}
			
			// Example: with songStart 5 the clip starts about 5 seconds after sitting while its
			// volume eases toward songMaxVolume over about 5 seconds; songHasPlayed stops it
			// restarting during the same sitting.
			if(sitTime > songStart)
			{ 
				idleMotion("sit",10);
				songVolume = Mathf.SmoothDamp(songVolume,songMaxVolume,ref songVelocity,5);
				audio.volume = songVolume;
				if (!audio.isPlaying && !songHasPlayed) 
				{
					songHasPlayed = true;
					audio.Play();
					songTime = 0;
				}
			}
			
			transform.rotation = Quaternion.Slerp(transform.rotation,bench.rotation,(Time.deltaTime*smoothFactor));	
			if (avatar.animation.IsPlaying("sit") || avatar.animation.IsPlaying("sit down"))
			{
				if (controlScript.walkDirection > controlScript.dragTresholdV)
				{
					avatar.animation.CrossFade("get up"); 
					if (debugLog) Debug.Log("get up");
					sitting = -1;
				}
			}
		} else if (sitting == -1) 
		{
			songHasPlayed = false;
			removeLayer1();
			if (debugLog) Debug.Log("getting up");
			if (avatar.animation["get up"].weight >= 1) 
			{
				if (debugLog) Debug.Log("adding idle");
				avatar.animation.CrossFade("idle");
			}
			if (!avatar.animation.IsPlaying("get up")) sitting = 0;
		} else 
		{
			sitTime = 0;
			if (audio.isPlaying)
			{
				songVolume -= Time.deltaTime*0.1f;
				audio.volume = songVolume;
				// Volume falls 0.1 per second, so from 0.7 the clip stops after about 7 seconds.
				if (songVolume < 0) audio.Stop();
			}
			
			if (controlScript.walkDirection > controlScript.dragTresholdV)
			{
				if (debugLog) Debug.Log("walk");
				
				bool changeWalk = !avatar.animation.IsPlaying(currentWalk);
				
				// During the first 5 seconds of walking, changeWalk becomes true if any of the
				// three walk clips is not playing, which routes through startWalk and chooseWalk
				// again.
				if (walkTime < 5 && !changeWalk)
				{
				for (int i = 0;i<walks.length;i++)
				{
					if (!avatar.animation.IsPlaying((string)walks[i])) changeWalk = true;
				}
				}
				
				if (changeWalk) startWalk();
				else 
				{
					FootSteps FScript = (FootSteps) GameObject.Find("Sounds").GetComponent("FootSteps");
					var aniFrame = FScript.aniFrame;
					
					// aniFrame is read from the FootSteps component on the object named Sounds;
					// past frame 30 chooseWalk runs again, and after 5 seconds of walking it picks
					// a head-up or head-down walk.
					if (aniFrame > 30)
					{
						if (debugLog) Debug.Log("new anim");
						
						chooseWalk();
					}
				}
				avatar.animation.CrossFade(currentWalk, 0.8f);
				waitTime = 0;
			} else if (controlScript.walkDirection < -controlScript.dragTresholdV) 
			{
				avatar.animation.CrossFade("walk backwards");
				if (debugLog) Debug.Log("walk backwards");
				waitTime = 0;
				removeLayer1();
			} else 
			{
				// The chance of a halt grows with walking time: 50% after 2.5 seconds, certain
				// after 5; idleTime is nonzero after the first idle frame, so this is tried once
				// per stop.
				if (idleTime == 0 && Random.value < (walkTime/5))
				avatar.animation.CrossFade("halt", 0.8f);
				walkTime = 0;
				idleTime += Time.deltaTime;
				avatar.animation.CrossFade("idle", 0.8f);
				
				if (controlScript.turnDirection > controlScript.dragTresholdH)
				{
					removeLayer1();
					avatar.animation.CrossFade("turn right");
					if (debugLog) Debug.Log("turn right");
				} else if (controlScript.turnDirection < -controlScript.dragTresholdH) 
				{
					removeLayer1();
					avatar.animation.CrossFade("turn left");
					if (debugLog) Debug.Log("turn left");
				} else {
					idleMotion("idle",4);
					if (debugLog) Debug.Log("idle");
					xDiff = Mathf.Abs(bench.position.x - transform.position.x);
					zDiff = Mathf.Abs(bench.position.z - transform.position.z);
					if (xDiff < 1 && zDiff < 0.2f)
					{
						// Compares raw quaternion y components, whose difference lies in 0 to 2,
						// so values near either end count as aligned.
						myAngle = Mathf.Abs(bench.rotation.y - transform.rotation.y);
						
						if (myAngle < sitAngle || myAngle > 2 -sitAngle)
						{
							readyToSit = 1;
							if (debugLog) Debug.Log("ready to sit");
							waitTime += Time.deltaTime;
							if (waitTime > sitDelay)
							{
								avatar.animation.CrossFade("sit down");
								sitting = 1;
								waitTime = 0;
								if (debugLog) Debug.Log("sit down");
							}
						} 
						else 
						{ waitTime = 0;}
					}
				}
			}
		}
		if (audio.isPlaying) songTime += Time.deltaTime;
	}
	
	public void LateUpdate()
	{
		
		float amountToMove;
		if (sitting >= 1)
		{
			amountToMove = 0;
		} else {
		if ((bench.position.x - transform.position.x) < 0)
		{
		amountToMove = readyToSit;
		} else {
		amountToMove = -readyToSit;
		}
		}
		
		lookFactor = Mathf.SmoothDamp(lookFactor,amountToMove,ref lookVelocity,0.7f);
		
		// lookFactor eases between -1 and 1; at 1 the head turns 70 degrees about x and 14 about y
		// on top of the animated pose.
		head.transform.Rotate( headRot*lookFactor, headRot*lookFactor*0.2f, 0);
	}

	public void chooseWalk() 
	{
		if (debugLog) Debug.Log("choose walk");
		if (walkTime > 5)
		{
			// This picks index 1 or 2, never 0; the Min keeps Random.value's 1.0 from giving 3.
			currentWalkNum = 1+Mathf.Min(Mathf.Floor(Random.value*(walks.length-1)), walks.length-2);
			currentWalk = (string)walks[(int)currentWalkNum];
		} else {
			currentWalkNum = 0;
			currentWalk = (string)walks[(int)currentWalkNum];
		}
	}

	public void startWalk() 
	{
		if (debugLog) Debug.Log("start walk");
		removeLayer1();
	
		idleTime = 0;
		chooseWalk();
	}
	
	public void removeLayer1() 
	{
		avatar.animation.CrossFade("empty");
	}

	public void idleMotion (string idleStyle, float interval)
	{
		idleMotionTime += Time.deltaTime;
		if (idleMotionTime > interval)
		{
			if (Random.value < 0.5)
			{
				// Random.Range(1, 2.99f) floored gives 1 or 2, so names like idle1, idle2, sit1 or
				// sit2; only half the expiries of interval play one.
				string idleMotion = idleStyle+Mathf.Floor(Random.Range(1,2.99f));
				avatar.animation.CrossFade(idleMotion);
			} 
			idleMotionTime = 0;
		}
	}
	
	public virtual void irregularBreathe()
	{
		breatheLoop += Time.deltaTime;
		
		if (breatheLoop > breatheInterval)
		{
			breatheLoop = 0;
			if (Random.value < 0.3f)
			{
				// Every breatheInterval (3) seconds there is a 30% chance of a new target between
				// 0.1 and 1.1, which the sit clip's speed then eases toward over breatheTime.
				breatheTarget = Random.Range(0.1f,1.1f);
			}
		}
		
		breatheSpeed = Mathf.SmoothDamp(breatheSpeed,breatheTarget,ref breatheVelocity,breatheTime);
		avatar.animation["sit"].speed = breatheSpeed;
	}
}
