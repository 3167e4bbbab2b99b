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
        // Draws the render texture over the left 60% of its width at full height.
        GUI.Box(new Rect(0, 0, (float) ((float) fullScreenTexture.width * (float) 0.6f), (float) fullScreenTexture.height), (Texture) fullScreenTexture, totStyle);
    }

    public void Main ()
    {
    }
}
