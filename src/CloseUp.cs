/*
 * Shows a close-up of the avatar through this object's camera once it has sat long enough. Start
 * sends the camera into a screen-sized render texture and finds the avatar's AvatarAnimation.
 * OnGUI reads sitting and sitTime and eases the alpha. While alpha is above zero, it moves the
 * camera beside avatarLocation and draws the texture over the screen.
 */
using System;
using UnityEngine;

[Serializable]
public class CloseUp : MonoBehaviour
{
	public GUIStyle totStyle;
	
	public Transform avatarLocation;
	
	public float distX;
	
	public float distY;
	
	public float distZ;
	
	public float rotY;
	
	public float waitTime;
	
	private RenderTexture closeUpTexture;
	
	private float closeUpAlpha;
	
	public float zVelocity;
	
	public float smoothTime;
	
	public float maxAlpha;
	
	private AvatarAnimation avatarAnimationScript;
	
	public CloseUp()
	{
		distX = -0.51f;
		distY = 1.16f;
		distZ = 0.53f;
		rotY = 0.9f;
		waitTime = 20f;
		smoothTime = 3f;
		maxAlpha = 0.7f;
	}
	
	public virtual void Start()
	{
		closeUpTexture = new RenderTexture(Screen.width, Screen.height, 16);
		camera.targetTexture = closeUpTexture;
		camera.enabled = true;
		avatarAnimationScript = (AvatarAnimation)GameObject.Find("Avatar").GetComponent("AvatarAnimation");
	}
	
	public virtual void OnGUI()
	{
		int sitting;
		sitting = avatarAnimationScript.sitting;
		float sitTime;
		sitTime = avatarAnimationScript.sitTime;
		int waited;
		// waited becomes 1 only after sitTime passes waitTime, 20 s by default. It is used as a
		// factor, so the target alpha is 0 before then.
		if (!(sitTime <= waitTime))
		{
			waited = 1;
		}
		else
		{
			waited = 0;
		}
		// Target alpha is maxAlpha only while sitting is 1 and the wait has passed; SmoothDamp
		// eases there over about smoothTime seconds, one step a frame, at the repaint.
		if (Event.current.type == EventType.Repaint)
		{
			closeUpAlpha = Mathf.SmoothDamp(closeUpAlpha, sitting * maxAlpha * waited, ref zVelocity, smoothTime);
		}
		Color color;
		color = GUI.color;
		color.a = closeUpAlpha;
		GUI.color = color;
		if (!(closeUpAlpha <= 0))
		{
			transform.position = avatarLocation.position + new Vector3(distX, distY, distZ);
			Quaternion rotation;
			rotation = transform.rotation;
			// rotY is written into the quaternion's y component as it is, not as an angle in
			// degrees.
			rotation.y = rotY;
			transform.rotation = rotation;
			GUI.Box(new Rect(0f, 0f, closeUpTexture.width, closeUpTexture.height), closeUpTexture, totStyle);
		}
	}
}
