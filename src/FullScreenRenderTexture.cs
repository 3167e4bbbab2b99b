/*
 * At start, creates a screen-sized render texture with a 24-bit depth buffer and points this
 * object's camera at it, so the camera renders into the texture instead of to the screen.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FullScreenRenderTexture : MonoBehaviour
{
    public GUIStyle totStyle;

    public RenderTexture fullScreenTexture;

    public virtual void Start ()
    {
        fullScreenTexture = new RenderTexture(Screen.width, Screen.height, 24);
        camera.targetTexture = fullScreenTexture;
        camera.enabled = true;
    }

    public virtual void OnGUI ()
    {
    }

    public void Main ()
    {
    }
}
