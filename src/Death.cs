/*
 * Decides whether the avatar dies, and keeps that outcome across sessions in the "Dead"
 * preference. Start clears it in the editor, and in a full build starts dead when it is set.
 * Update either lays out a stored death once or, past 10 s of sitTime, rolls for a new death.
 * removeLife switches off the avatar scripts, stores the death and, if restartVersion is set,
 * calls GameSystem.restart after 120 s.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Death : MonoBehaviour
{
	public bool dead;
	
	public bool fullVersion;
	
	public bool restartVersion;
	
	public bool startedDead;
	
	public GameObject avatar;
	
	public float dieTime;
	
	public float dieInterval;
	
	public float dieProbability;
	
	public fadeTextures overlayTexturesScript;
	
	private AvatarAnimation avatarAnimationScript;
	
	public Death()
	{
		dieInterval = 10f;
		dieProbability = 0.03f;
	}
	
	public virtual void Start()
	{
		if (UnityEngine.Application.isEditor)
		{
			UnityEngine.PlayerPrefs.SetInt("Dead", 0);
		}
		else if (fullVersion && UnityEngine.PlayerPrefs.GetInt("Dead") == 1)
		{
			dead = true;
			startedDead = true;
		}
		avatarAnimationScript = (AvatarAnimation)GameObject.Find("Avatar").GetComponent("AvatarAnimation");
	}
	
	public virtual void Update()
	{
		float sitTime;
		if (dead)
		{
			// This branch runs once, because the component disables itself afterwards. The avatar
			// is moved and posed dead only when z is beyond 10.
			if (!(((UnityEngine.Component)this).transform.position.z <= 10))
			{
				StartCoroutine_Auto(removeLife());
				((UnityEngine.Component)this).transform.position = new Vector3(1.1f, 0.1f, 5f);
				((UnityEngine.Component)this).transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				avatar.animation.Play("dead");
			}
			((UnityEngine.Behaviour)this).enabled = false;
		}
		else if (fullVersion)
		{
			sitTime = avatarAnimationScript.sitTime;
			if (!(sitTime <= 10f))
			{
				// dieTime starts at 0, so the first roll comes as soon as sitTime passes 10 s,
				// then one every dieInterval. A minute brings six rolls, about a 17% chance: 1 -
				// 0.97^6.
				if (!(Time.time <= dieTime))
				{
					if (!(UnityEngine.Random.value >= dieProbability))
					{
						avatar.animation.CrossFade("die");
						avatar.animation.CrossFade("empty");
						StartCoroutine_Auto(removeLife());
						StartCoroutine_Auto(overlayTexturesScript.showDeadOverlay());
						dead = true;
					}
					dieTime = Time.time + dieInterval;
				}
			}
		}
	}
	
	public virtual IEnumerator removeLife()
	{
		AvatarControl avatarControlScript;
		avatarControlScript = (AvatarControl)((UnityEngine.Component)this).GetComponent("AvatarControl");
		((UnityEngine.Behaviour)avatarControlScript).enabled = false;
		// This local shadows the field and is looked up on this object, not on the one named
		// Avatar.
		AvatarAnimation avatarAnimationScript;
		avatarAnimationScript = (AvatarAnimation)((UnityEngine.Component)this).GetComponent("AvatarAnimation");
		((UnityEngine.Behaviour)avatarAnimationScript).enabled = false;
		AvatarFace avatarFaceScript;
		avatarFaceScript = (AvatarFace)((UnityEngine.Component)this).GetComponent("AvatarFace");
		((UnityEngine.Behaviour)avatarFaceScript).enabled = false;
		UnityEngine.PlayerPrefs.SetInt("Dead", 1);
		yield return new WaitForSeconds(120f);
		if (restartVersion)
		{
			GameSystem systemScript;
			systemScript = (GameSystem)GameObject.Find("_System").GetComponent("GameSystem");
			systemScript.restart();
		}
	}
}
