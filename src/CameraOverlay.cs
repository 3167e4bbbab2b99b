/*
 * Keeps this object in front of mainCamera every frame after movement. It is placed at the view's
 * centre on the near clip plane, scaled to a share of the view's width and turned toward the
 * camera. When slide is set it also drifts slideX from -0.05 to 0.05, and startDisplay rewinds the
 * drift.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraOverlay : MonoBehaviour
{
	public Camera mainCamera;
	
	public float myWidth;
	
	public float sizeFactor;
	
	public bool slide;
	
	private float slideStep;
	
	private float slideXmin;
	
	private float slideXmax;
	
	public float slideX;
	
	private Transform myTransform;
	
	public CameraOverlay()
	{
		sizeFactor = 0.36f;
		slideStep = 0.003f;
		slideXmin = -0.05f;
		slideXmax = 0.05f;
		slideX = slideXmin;
	}
	
	public virtual void Start()
	{
		myTransform = transform;
	}
	
	public virtual void LateUpdate()
	{
		myTransform.position = mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, mainCamera.nearClipPlane)) + new Vector3(0f, 0f, -0.01f);
		Vector3 position;
		position = mainCamera.ViewportToWorldPoint(new Vector3(0f, 0f, mainCamera.nearClipPlane));
		// Width comes from the distance of the viewport's lower-left corner to the bottom's middle,
		// half the view's width, wherever the camera stands.
		myWidth = Vector3.Distance(position, mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0f, mainCamera.nearClipPlane))) * sizeFactor;
		myTransform.localScale = new Vector3(myWidth, myWidth, myWidth);
		myTransform.LookAt(mainCamera.transform);
		myTransform.Rotate(new Vector3(90f, 0f, 0f));
		if (slide)
		{
			// At 0.003 a second the 0.1 drift takes about 33 seconds and then holds at slideXmax.
			// It overwrites the x of the position set above.
			slideX = Mathf.Min(slideX + slideStep * Time.deltaTime, slideXmax);
			Vector3 localPosition;
			localPosition = myTransform.localPosition;
			localPosition.x = slideX;
			myTransform.localPosition = localPosition;
		}
	}
	
	public virtual void startDisplay()
	{
		slideX = slideXmin;
	}
}
