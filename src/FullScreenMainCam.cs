/*
 * On each GUI pass, draws the render texture as a box at the top-left, 60% of the texture's width
 * and its full height.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FullScreenMainCam : MonoBehaviour
{
    public GUIStyle totStyle;

    public RenderTexture fullScreenTexture;

    public virtual void Start ()
    {
    }

    public virtual void OnGUI ()
    {
        GUI.Box(new Rect(0, 0, fullScreenTexture.width * 0.6f, fullScreenTexture.height), fullScreenTexture, totStyle);
    }

    public void Main ()
    {
    }
}
