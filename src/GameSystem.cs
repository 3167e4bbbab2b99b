/*
 * Hides the cursor outside the editor. When the Death component on "Avatar" reports startedDead,
 * it shows the cursor and a "New game" button, which is hidden while instructions are open.
 * restart clears the "Dead" preference, loads the "loader" scene and sets restarting, so OnGUI
 * covers the screen black.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameSystem : MonoBehaviour
{
    public Camera mainCamera;

    public Texture blackTexture;

    public bool restarting;

    public Instructions instructionsScript;

    private Death deathScript;

    public virtual void Start ()
    {
        if (!Application.isEditor)
        {
            Screen.showCursor = false;
        }
        deathScript = (Death) ((GameObject) GameObject.Find("Avatar")).GetComponent("Death");
    }

    public virtual void OnGUI ()
    {
        if (deathScript.startedDead)
        {
            if (!Application.isEditor)
            {
                Screen.showCursor = true;
            }
            if (!instructionsScript.showingInfo)
            {
                // A 128-wide button, centred horizontally, 80 pixels above the bottom edge.
                if (GUI.Button(new Rect((float) ((float) ((float) Screen.width) * (float) 0.5f - (float) 64), (float) ((float) Screen.height - (float) 80), 128, 32), "New game"))
                {
                    restart();
                }
            }
        }
        if (restarting)
        {
            // The black cover hides the current scene until the level load replaces it.
            Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
        }
    }

    public virtual void restart ()
    {
        PlayerPrefs.SetInt("Dead", 0);
        Application.LoadLevel("loader");
        // LoadLevel takes effect at the end of the frame, so these lines still run and the black
        // cover starts at once.
        deathScript.startedDead = false;
        restarting = true;
    }

    public void Main ()
    {
    }
}
