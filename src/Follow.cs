/*
 * Moves the camera along z behind the target and blends field of view, height and pitch between
 * the chapel pose and the gate pose by the target's z. It also pulls the camera back when the
 * avatar has sat for a long time or has strayed sideways. Each Update reads the sit time from
 * AvatarAnimation on "Avatar" and chooses a zoom-out. It then smooth-damps the camera's z toward
 * the target.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Follow : MonoBehaviour
{
    public Transform target;

    public float zDistance = 3f;

    public float lag = 0.5f;

    public float smoothTime = 0.3f;

    public float zoomTime;

    public float maxZoom = 4f;

    public float zoomOut;

    public float waitTime = 30f;

    private float zVelocity = 0f;

    public float sideLimit = 2f;

    public float sideMotion;

    public float sideZoomFactor = 3f;

    public float maxSideZoom = 5f;

    public int chapelFoV = 40;

    public int gateFoV = 60;

    public Vector3 chapelPosition = new Vector3(0, 1f, 5f);

    public Vector3 gatePosition = new Vector3(0, 1.8f, 3f);

    public Vector3 cameraPos = new Vector3(0, 0, 0);

    public float chapelRotation;

    public float gateRotation = 5f;

    public float pathPosition;

    private float zDistanceVelocity;

    private AvatarAnimation avatarAnimationScript;

    public virtual void Start ()
    {
        avatarAnimationScript = (AvatarAnimation) GameObject.Find("Avatar").GetComponent("AvatarAnimation");
    }

    public virtual void Update ()
    {
        float zPos = target.transform.position.z;
        float cameraZ = transform.position.z;
        zoomTime = avatarAnimationScript.sitTime;
        sideMotion = Mathf.Abs(target.transform.position.x);
        // Lerp clamps its blend factor to 0..1, so the blend covers z from 0 to 30. For example,
        // at z 15 the factor is 0.5 and the FoV is 50 with the default values.
        pathPosition = zPos / 30;

        camera.fieldOfView = Mathf.Lerp (chapelFoV, gateFoV, pathPosition);

        cameraPos = Vector3.Lerp (chapelPosition, gatePosition, pathPosition);
        zDistance = cameraPos.z;
        // Sitting zoom takes priority over sideways zoom. For example, a sit time of 40 with
        // waitTime 30 gives 1.0, capped at maxZoom.
        if (zoomTime > waitTime)
        {
            zoomOut = Mathf.Clamp((zoomTime - waitTime) * 0.1f, 0, maxZoom);
        }
        else
        {
            if (sideMotion > sideLimit)
            {
                // For example, an x of 2.5 with sideLimit 2 gives 0.5 * 3 = 1.5, capped at
                // maxSideZoom.
                zoomOut = Mathf.Min((sideMotion - sideLimit) * sideZoomFactor, maxSideZoom);
            }
            else
            {
                zoomOut = 0;
            }
        }
        float targetZ = zPos + zDistance + zoomOut;
        float zSmooth = Mathf.SmoothDamp(cameraZ, targetZ, ref zVelocity, smoothTime);
        // The camera's z never goes past 42, whatever the zoom.
        float zPosition = Mathf.Min(42, zSmooth);
        Vector3 pos = transform.position;
        pos.z = zPosition;
        transform.position = pos;
        pos = transform.position;
        pos.y = cameraPos.y;
        transform.position = pos;
        // A yaw of 180 turns the camera to look down negative z, back at the target it trails. The
        // pitch blends by path position like the other values.
        Quaternion rot = Quaternion.Euler(Mathf.Lerp(chapelRotation, gateRotation, pathPosition), 180, 0);
        transform.rotation = rot;
    }

    public void Main ()
    {
    }
}
