/*
 * Shows the average frames per second in the attached GUIText, refreshed every updateInterval
 * seconds. It disables itself in Start when there is no GUIText.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Framerate : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum;

    private int frames;

    private float timeleft;

    public virtual void Start ()
    {
        if (!guiText)
        {
            MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    public virtual void Update ()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's instantaneous rate, scaled by timeScale. For example, 25 frames at
        // 0.02 s each average to 50.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0)
        {
            guiText.text = string.Empty + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }

    public void Main ()
    {
    }
}
