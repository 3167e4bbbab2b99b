/*
 * Plays random footstep clips at the avatar's position, timed to set frames of its walking and
 * turning animations. Update copies the current walk name from AvatarAnimation and turns that
 * animation's time into a frame index at 25 frames per second. Once stepGap seconds have passed
 * since the last played step, it calls StepSound to test the frame. aniFrame is shared state that
 * getFrame overwrites, so the turn branch of StepSound samples each animation in turn and tests it
 * right away.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FootSteps : MonoBehaviour
{
    public GameObject avatar;

    public AudioClip step1;

    public AudioClip step2;

    public AudioClip step3;

    public AudioClip step4;

    public AudioClip step5;

    public AudioClip step6;

    public AudioClip step7;

    public AudioClip step8;

    public AudioClip step9;

    public AudioClip step10;

    public float walkVolume = 0.6f;

    public float turnVolume = 0.3f;

    public float stepVolume = 0.6f;

    public int curStep;

    public string currentWalk = "bla";

    private UnityScript.Lang.Array steps;

    public int aniFrame;

    private AvatarAnimation avatarAnimationScript;

    private float stepTime;

    /// <summary>
    /// A frame at 25 fps spans several Updates, so this gap stops one matching frame from playing
    /// repeated steps.
    /// </summary>
    private float stepGap = 0.5f;

    public virtual void Start ()
    {
        steps = new UnityScript.Lang.Array(new object[] {step1, step2, step3, step4, step5, step6, step7, step8, step9, step10});
        avatarAnimationScript = (AvatarAnimation) GameObject.Find("Avatar").GetComponent("AvatarAnimation");
    }

    public virtual void Update ()
    {
        currentWalk = avatarAnimationScript.currentWalk;
        if (currentWalk != "nothing")
        {
            // When the walk is "nothing", aniFrame keeps its last value instead of being reset.
            aniFrame = 0;
            getFrame(currentWalk);
        }
        if (Time.time > stepTime + stepGap)
        {
            StepSound();
        }
    }

    public virtual void StepSound ()
    {
        // A frame index of zero routes to the turn and backward animations, which play at the
        // quieter turnVolume.
        if (aniFrame > 0)
        {
            stepVolume = walkVolume;
            if (currentWalk == "walk normal")
            {
                if (aniFrame == 19 || aniFrame == 39)
                {
                    playRandomStep();
                }
            }
            else
            {
                if (aniFrame == 14 || aniFrame == 24)
                {
                    playRandomStep();
                }
            }
        }
        else
        {
            stepVolume = turnVolume;
            getFrame("turn left");
            if (aniFrame == 35 || aniFrame == 63)
            {
                playRandomStep();
            }
            getFrame("turn right");
            if (aniFrame == 35 || aniFrame == 63)
            {
                playRandomStep();
            }
            getFrame("walk backwards");
            if (aniFrame == 18 || aniFrame == 43)
            {
                playRandomStep();
            }
        }
    }

    public virtual void playRandomStep ()
    {
        // Only 70% of matching frames play a step. stepTime is set only on a play, so a skipped
        // step leaves the gap open for the next match.
        if (UnityEngine.Random.value < 0.7f)
        {
            stepTime = Time.time;
            // The integer Range excludes its upper bound, giving an index from 0 to 9.
            curStep = UnityEngine.Random.Range(0, steps.length);
            AudioClip step = (AudioClip) steps[curStep];
            AudioSource.PlayClipAtPoint(step, avatar.transform.position, stepVolume);
        }
    }

    public virtual void getFrame (object aniName)
    {
        float aniLength = ((Animation) avatar.GetComponent(typeof(Animation))).animation[(string) aniName].length;
        float currentTime = ((Animation) avatar.GetComponent(typeof(Animation))).animation[(string) aniName].time;
        // Removes whole loops of the clip. For example, a length of 1.6 and a time of 3.5 give 2
        // wraps and a remainder of 0.3 s, which is frame 7.
        float wraps = Mathf.Floor(currentTime / aniLength);
        aniFrame = (int) Mathf.Floor((currentTime - wraps * aniLength) * 25);
    }

    public void Main ()
    {
    }
}
