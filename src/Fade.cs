/*
 * Darkens the screen with a full-screen GUI box whose alpha follows the avatar's z position, then
 * fades fully to black at the end of the path and shows end-of-game options. OnGUI runs a small
 * state machine on fadeDir. While it is -1 or 1, alpha moves over time. While it is 0, alpha is
 * recomputed from the avatar position between fadeStart and quitSpot. Passing quitSpot with
 * canQuit set switches to fading in, and reaching alpha 1 sets askToQuit. drawFadeBox then removes
 * the 3D credits and, for a non-full version, draws the Instructions ad and restart buttons.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Fade : MonoBehaviour
{
    public float fadeSpeed = 0.15f;

    public GUIStyle totStyle;

    public Transform avatarPos;

    public int fadeStart = 35;

    public int quitSpot = 39;

    public float fadeVal = 1f;

    /// <summary>
    /// -1 fades down toward the position-based value, 0 tracks the avatar position, 1 fades up
    /// toward quitting. Starting at -1 with fadeVal 1 makes the scene open from a fully covered
    /// screen.
    /// </summary>
    private int fadeDir = -1;

    private float avatarFade = 1f;

    private float avatarZ;

    public bool canQuit = true;

    public bool askToQuit;

    public Texture fadeTexture;

    public Texture totUrl;

    public Texture buyTexture;

    private bool nofade = true;

    private bool fullVersion;

    private Death deathScript;

    public Instructions instructionS;

    public virtual void Start ()
    {
        setAvatarZ();
        setAvatarFade();
        deathScript = (Death) ((GameObject) GameObject.Find("Avatar")).GetComponent("Death");
        fullVersion = deathScript.fullVersion;
    }

    public virtual void OnGUI ()
    {
        // Re-read on every GUI call, so a change to the Death flag takes effect immediately.
        fullVersion = deathScript.fullVersion;
        if (fadeDir != 0)
        {
            // OnGUI runs for several events per frame, so alpha advances only on Repaint; without
            // this check the fade would speed up with the number of GUI events.
            if (Event.current.type == EventType.Repaint)
            {
                fadeVal += Time.deltaTime * fadeSpeed * fadeDir;
            }
            if (!canQuit)
            {
                // Without canQuit, alpha stops at 0.8, so the branch that sets askToQuit is never
                // reached.
                fadeVal = Mathf.Min(fadeVal, 0.8f);
            }
            // Fading ends once alpha reaches the avatar's target value, and control passes to
            // position tracking.
            if (fadeVal <= avatarFade)
            {
                fadeVal = avatarFade;
                fadeDir = 0;
            }
            else if (fadeDir == 1)
            {
                if (fadeVal > 1 && canQuit)
                {
                    fadeVal = 1;
                    askToQuit = true;
                }
            }
            drawFadeBox();
        }
        else
        {
            setAvatarZ();
            // Before fadeStart nothing is drawn, so the screen stays uncovered.
            if (avatarZ > fadeStart)
            {
                if (canQuit && avatarZ > quitSpot)
                {
                    fadeDir = 1;
                }
                else
                {
                    setAvatarFade();
                    fadeVal = avatarFade;
                    drawFadeBox();
                }
            }
        }
    }

    public virtual void setAvatarZ ()
    {
        avatarZ = avatarPos.position.z;
    }

    public virtual void setAvatarFade ()
    {
        // Linear ramp from 0 at fadeStart to 0.5 at quitSpot. For example, with 35 and 39 and
        // avatarZ 37, this gives (1 - 2/4) * 0.5 = 0.25. Before fadeStart the value is negative,
        // so the opening fade runs past zero before it stops.
        avatarFade = (1 - (quitSpot - avatarZ) / (quitSpot - fadeStart)) * 0.5f;
    }

    public virtual void drawFadeBox ()
    {
        GameObject credits;
        Credits3D credScript;
        Color fadeColor = GUI.color;
        fadeColor.a = fadeVal;
        GUI.color = fadeColor;
        // The empty box is drawn in totStyle, tinted by the GUI color alpha set just above.
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, totStyle);
        if (askToQuit)
        {
            // This runs on every GUI pass while askToQuit holds, so the credits are looked up and
            // removed again each time they exist.
            credits = GameObject.Find("Interface/Credits3D");
            if (credits)
            {
                credScript = (Credits3D) credits.GetComponent("Credits3D");
                credScript.removeCredits();
            }
            if (!fullVersion)
            {
                instructionS.DrawAd();
                instructionS.DrawRestart();
            }
        }
    }

    /// <summary>
    /// Variant of drawFadeBox that draws the buy image and buttons itself, and always offers a
    /// Restart button that reloads the "loader" scene.
    /// </summary>
    public virtual void OLDdrawFadeBox ()
    {
        GameObject credits;
        Credits3D credScript;
        Color fadeColor = GUI.color;
        fadeColor.a = fadeVal;
        GUI.color = fadeColor;
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, totStyle);
        if (askToQuit)
        {
            credits = GameObject.Find("Interface/Credits3D");
            if (credits)
            {
                credScript = (Credits3D) credits.GetComponent("Credits3D");
                credScript.removeCredits();
            }
            if (!fullVersion)
            {
                GUI.DrawTexture(new Rect(32, 112, 256, 256), buyTexture);
                if (GUI.Button(new Rect(32, 112, 256, 256), buyTexture, totStyle))
                {
                    Application.OpenURL("http://gamestudio.example/TheGraveyard/iBuy.html");
                }
                // A 256-wide button centred horizontally, three quarters of the way down the
                // screen.
                if (GUI.Button(new Rect((float) ((float) ((float) Screen.width) * (float) 0.5f - (float) 128), (float) ((float) ((float) Screen.height) * (float) 0.75f), 256, 32), "Buy the full version of The Graveyard"))
                {
                    Application.OpenURL("http://gamestudio.example/TheGraveyard/iBuy.html");
                }
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f - 128, Screen.height - 64, 256, 32), "Restart"))
            {
                Application.LoadLevel("loader");
            }
        }
    }

    public void Main ()
    {
    }
}
