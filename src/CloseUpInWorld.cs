/*
 * Eases closeUpAlpha toward maxAlpha while the avatar's song plays and the avatar has sat past
 * waitTime, and back toward zero otherwise. Start looks up the avatar's checkSong and
 * AvatarAnimation scripts once, and Update reads them every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CloseUpInWorld : MonoBehaviour
{
	public Camera closeCamera;
	
	public Transform avatar;
	
	public float closeUpAlpha;
	
	public float zVelocity;
	
	public float smoothTime;
	
	public float maxAlpha;
	
	public float distX;
	
	public float distY;
	
	public float distZ;
	
	public float waitTime;
	
	private checkSong avatarSongScript;
	
	private AvatarAnimation avatarAnimationScript;
	
	private CameraOverlay cameraOverlayScript;
	
	private Renderer myRenderer;
	
	public CloseUpInWorld()
	{
		smoothTime = 3f;
		maxAlpha = 0.7f;
		distX = -0.87f;
		distY = 1.59f;
		distZ = 0.56f;
		waitTime = 20f;
	}
	
	public virtual void Start()
	{
		avatarAnimationScript = (AvatarAnimation)GameObject.Find("Avatar").GetComponent("AvatarAnimation");
		avatarSongScript = (checkSong)GameObject.Find("Avatar").GetComponent("checkSong");
		cameraOverlayScript = (CameraOverlay)GetComponent("CameraOverlay");
		myRenderer = renderer;
	}
	
	public virtual void Update()
	{
		// With no song playing, sitting stays 0 and waited is 0. The target is then 0, and the
		// alpha fades out over about smoothTime seconds.
		int sitting = 0;
		float sitTime;
		int waited;
		if (avatarSongScript.songIsPlaying())
		{
			sitting = avatarAnimationScript.sitting;
			sitTime = avatarAnimationScript.sitTime;
			if (!(sitTime <= waitTime))
			{
				waited = 1;
			}
			else
			{
				waited = 0;
			}
		}
		else
		{
			waited = 0;
		}
		closeUpAlpha = Mathf.SmoothDamp(closeUpAlpha, sitting * maxAlpha * waited, ref zVelocity, smoothTime);
	}
}
