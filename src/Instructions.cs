/*
 * Draws an info button and a full-screen overlay for instructions and ads. The overlay fades in
 * and out through the GUIFade coroutine, which drives guiAlpha. showInfo opens the overlay, and
 * for a non-full version it starts in nagging mode, which shows the buy ad first. Fading to zero
 * calls hideInfo, which returns to the button view. The Android back and menu handlers route into
 * the same toggles. DrawAd and DrawRestart are also drawn by Fade's end screen, and both depend on
 * sizes computed in Start from the screen width.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Instructions : MonoBehaviour
{
    public Texture infoButtonTx;

    public GUIStyle buttonStyle;

    public GUIStyle instructionsStyle;

    public int languageID;

    public Texture[] buyTx;

    public Texture[] instructionsTx;

    public Texture totUrl;

    public Material textMaterial;

    public float maxAlpha = 1f;

    private bool nofade = true;

    private float fadeTime = 0.3f;

    public float guiAlpha;

    public string versionNumber = "1.01";

    public string versionType = string.Empty;

    public bool showingInfo;

    private Death deathScript;

    private bool nagging;

    private float iconTime = 60f;

    public androidButtons androidScript;

    private bool showQuitButton;

    private float buttonSize;

    private float instructionsSize;

    private float quitSize;

    public virtual void Start ()
    {
        deathScript = (Death) ((GameObject) GameObject.Find("Avatar")).GetComponent("Death");
        // Show takes priority over Full, and anything else counts as Trial.
        if ((bool) deathScript.restartVersion)
        {
            versionType = "Show";
        }
        else if ((bool) deathScript.fullVersion)
        {
            versionType = "Full";
        }
        else
        {
            versionType = "Trial";
        }
        showQuitButton = true;
        // All layout sizes are fractions of the screen width, fixed at startup, so a later
        // resolution change does not rescale them.
        buttonSize = Screen.width * 0.1f;
        instructionsSize = Screen.width * 0.6f;
        quitSize = Screen.width * 0.1f;
    }

    public virtual void OnGUI ()
    {
        if (!showingInfo)
        {
            // Fully visible for the first iconTime seconds, then fading to zero. For example, with
            // 60 it is 1 until 60 s, 0.5 at 90 s and 0 from 120 s onward.
            float irisAlpha = Mathf.Clamp01((iconTime * 2 - Time.time) / iconTime);
            Color alph = GUI.color;
            alph.a = irisAlpha;
            GUI.color = alph;
            // The button is twice as tall as it is wide and reaches below the bottom edge of the
            // screen.
            if (GUI.Button(new Rect(Screen.width - buttonSize, Screen.height - buttonSize, buttonSize, buttonSize * 2), infoButtonTx, buttonStyle))
            {
                showInfo();
            }
        }
        else
        {
            // GUI.color carries guiAlpha, so everything drawn below fades with the coroutine.
            Color gui = GUI.color;
            gui.a = guiAlpha;
            GUI.color = gui;
            if (guiAlpha > 0)
            {
                DrawInstructions();
                // The Quit button appears only when the overlay is fully opaque.
                if (guiAlpha >= 1 && showQuitButton)
                {
                    QuitButton();
                }
            }
            // While nagging, only the small corner button responds and it just dismisses the ad.
            // Otherwise a button over all but the bottom strip toggles the overlay off.
            if (nagging)
            {
                if (GUI.Button(new Rect(Screen.width - buttonSize, Screen.height - buttonSize, buttonSize, buttonSize), infoButtonTx, buttonStyle))
                {
                    nagging = false;
                }
            }
            else if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height - buttonSize * 2), string.Empty, buttonStyle))
            {
                infoDisplay();
            }
        }
    }

    public virtual void hideInfo ()
    {
        showingInfo = false;
    }

    public virtual void showInfo ()
    {
        showingInfo = true;
        infoDisplay();
        if (!deathScript.fullVersion)
        {
            nagging = (bool)true;
        }
    }

    public virtual void infoDisplay ()
    {
        // Acts as a toggle keyed on guiAlpha: at zero it fades in and clears the 3D credits.
        // Otherwise it fades out from the current GUI alpha and ends any nag.
        if (guiAlpha <= 0)
        {
            StartCoroutine_Auto(GUIFade(0, maxAlpha, fadeTime));
            GameObject credits = GameObject.Find("Interface/Credits3D");
            if (credits)
            {
                Credits3D credScript = (Credits3D) credits.GetComponent("Credits3D");
                credScript.removeCredits();
            }
        }
        else
        {
            StartCoroutine_Auto(GUIFade(GUI.color.a, 0, fadeTime));
            nagging = false;
        }
    }

    public virtual void DrawInstructions ()
    {
        if (nagging)
        {
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, instructionsStyle);
            if (guiAlpha >= 1)
            {
                // The whole centred panel, 1.25 times instructionsSize wide and 2 times tall, acts
                // as a button that dismisses the nag.
                if (GUI.Button(new Rect(Screen.width / 2 - instructionsSize * 0.625f, Screen.height / 2 - instructionsSize, instructionsSize * 1.25f, instructionsSize * 2), totUrl, instructionsStyle))
                {
                    nagging = false;
                }
                DrawAd();
            }
        }
        else
        {
            if (guiAlpha >= 1)
            {
                if (GUI.Button(new Rect(Screen.width / 2 + instructionsSize * 0.625f - instructionsSize * 0.8f, Screen.height / 2 + instructionsSize - instructionsSize * 0.25f, instructionsSize * 0.8f, instructionsSize * 0.1f), totUrl, instructionsStyle))
                {
                    Application.OpenURL("http://gamestudio.example");
                }
            }
            // These four boxes frame the centred instructions panel top, bottom, left and right,
            // so only the texture area is left uncovered.
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height / 2 - instructionsSize), string.Empty, instructionsStyle);
            GUI.Box(new Rect(0, Screen.height / 2 + instructionsSize, Screen.width, Screen.height / 2 - instructionsSize), string.Empty, instructionsStyle);
            GUI.Box(new Rect(0, Screen.height / 2 - instructionsSize, Screen.width / 2 - instructionsSize * 0.625f, instructionsSize * 2), string.Empty, instructionsStyle);
            GUI.Box(new Rect(Screen.width / 2 + instructionsSize * 0.625f, Screen.height / 2 - instructionsSize, Screen.width / 2 - instructionsSize * 0.625f, instructionsSize * 2), string.Empty, instructionsStyle);
            // languageID must be a valid index into instructionsTx.
            GUI.DrawTexture(new Rect(Screen.width / 2 - instructionsSize * 0.625f, Screen.height / 2 - instructionsSize, instructionsSize * 1.25f, instructionsSize * 2), instructionsTx[languageID]);
            GUI.Label(new Rect(Screen.width - 120, Screen.height - 24, 100, 32), versionType + " " + versionNumber, buttonStyle);
        }
    }

    /// <summary>
    /// i advances by deltaTime / length, so the fade takes about length seconds. For example, 0.3 s
    /// at 60 fps is about 18 frames. The final assignment lands exactly on end, and an end of zero
    /// closes the overlay.
    /// </summary>
    public virtual IEnumerator GUIFade (float start, float end, float length)
    {
        float i = 0;
        while (i <= 1)
        {
            guiAlpha = Mathf.Lerp(start, end, i);
            yield return null;
            i += Time.deltaTime * (1 / length);
        }
        guiAlpha = end;
        if (guiAlpha <= 0)
        {
            hideInfo();
        }
    }

    public virtual void DrawAd ()
    {
        // A square of instructionsSize centred on the screen, using the texture for the current
        // language.
        GUI.DrawTexture(new Rect((float) (Screen.width / 2 - (float) instructionsSize / (float) 2), (float) (Screen.height / 2 - (float) instructionsSize / (float) 2), instructionsSize, instructionsSize), buyTx[languageID]);
        // A button 4 times quitSize wide, centred horizontally, just below the instructions area.
        if (GUI.Button(new Rect((float) ((float) ((float) Screen.width) * (float) 0.5f - (float) ((float) quitSize * (float) 2)), (float) (Screen.height / 2 + instructionsSize), (float) ((float) quitSize * (float) 4), (float) ((float) quitSize / (float) 2)), "Buy the full version of The Graveyard"))
        {
            Application.OpenURL("http://gamestudio.example/TheGraveyard/iBuy.html");
        }
    }

    public virtual void DrawRestart ()
    {
        // Uses the same rectangle as QuitButton, 2 times quitSize wide and centred near the
        // bottom.
        if (GUI.Button(new Rect(Screen.width * 0.5f - quitSize, Screen.height - quitSize * 0.8f, quitSize * 2, quitSize / 2), "Restart"))
        {
            Application.LoadLevel("loader");
        }
    }

    public virtual void BackButtonPressed ()
    {
        if (!showingInfo)
        {
            showInfo();
        }
        else
        {
            // A second back press toggles the overlay, fading it out when it is visible.
            infoDisplay();
        }
    }

    public virtual void MenuButtonPressed ()
    {
        if (!showingInfo)
        {
            showInfo();
            // The menu opens the instructions without the ad, because this clears the nag that
            // showInfo may have set.
            nagging = false;
        }
    }

    public virtual void QuitButton ()
    {
        if (GUI.Button(new Rect(Screen.width * 0.5f - quitSize, Screen.height - quitSize * 0.8f, quitSize * 2, quitSize / 2), "Quit"))
        {
            androidScript.QuitGame();
        }
    }

    public void Main ()
    {
    }
}
