/*
 * Fades a grave picture overlay in and out while the avatar sits and a song plays. switchGraves
 * runs every Update and needs checkSong to report a song playing and sitTime above 45. Every 5
 * seconds it may toggle showPicture, and closeUpAlpha smooth-damps toward maxAlpha times
 * showPicture. When alpha first rises above 0.001, a random texture is chosen and the overlay
 * starts. When alpha falls below that, the renderer and CameraOverlay are disabled and
 * pictureTaken is cleared, so the next appearance picks a new texture.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GraveSpotting : MonoBehaviour
{
    public Camera gravesCamera;

    public Transform skySpot;

    public Transform spotA;

    public Transform spotB;

    public Transform spotC;

    public Transform spotD;

    public Transform spotE;

    public Texture[] overlayTextures;

    public Transform[] spots;

    public int currentSpot;

    public float closeUpAlpha;

    public float zVelocity;

    public float smoothTime = 3f;

    public float maxAlpha = 0.2f;

    public bool pictureTaken;

    public Material overlayMaterial;

    /// <summary>
    /// An int of 0 or 1 that scales maxAlpha into the fade target.
    /// </summary>
    private int showPicture = 1;

    public float pictureTime;

    private AvatarAnimation avatarAnimationScript;

    private CameraOverlay cameraOverlayScript;

    private Renderer myRenderer;

    private float slideXmin = -0.49f;

    private float slideXmax = 0.49f;

    private Transform myTransform;

    private checkSong avatarSongScript;

    public virtual void Start ()
    {
        // spots must already hold at least six elements, or these writes go out of range.
        spots[0] = skySpot;
        spots[1] = spotA;
        spots[2] = spotB;
        spots[3] = spotC;
        spots[4] = spotD;
        spots[5] = spotE;
        avatarAnimationScript = (AvatarAnimation) GameObject.Find("Avatar").GetComponent("AvatarAnimation");
        avatarSongScript = (checkSong) GameObject.Find("Avatar").GetComponent("checkSong");
        cameraOverlayScript = (CameraOverlay) GetComponent("CameraOverlay");
        myRenderer = renderer;
        myTransform = transform;
    }

    public virtual void Update ()
    {
        switchGraves();
    }

    public virtual void switchGraves ()
    {
        bool songPlaying = avatarSongScript.songIsPlaying();
        float sitTime = avatarAnimationScript.sitTime;
        if (songPlaying && sitTime > 45)
        {
            pictureTime += Time.deltaTime;
            if (pictureTime > 5)
            {
                // A coin flip each 5-second tick. A toggle happens only once alpha has settled at
                // an end: above 0.19 for the default maxAlpha when turning off, and near zero when
                // turning on.
                if (UnityEngine.Random.value < 0.5f)
                {
                    if (showPicture == 1 && closeUpAlpha > maxAlpha - 0.01f)
                    {
                        showPicture = 0;
                    }
                    else if (closeUpAlpha < 0.001f)
                    {
                        showPicture = 1;
                    }
                }
                pictureTime = 0;
            }
        }
        else
        {
            // Stopping the song or standing up always sends the picture toward zero alpha.
            showPicture = 0;
        }
        closeUpAlpha = Mathf.SmoothDamp(closeUpAlpha, maxAlpha * showPicture, ref zVelocity, smoothTime);
        if (closeUpAlpha > 0.001f)
        {
            if (!pictureTaken)
            {
                // The integer Range excludes Length, so any texture index can be chosen.
                currentSpot = UnityEngine.Random.Range(0, overlayTextures.Length);
                overlayMaterial.mainTexture = overlayTextures[currentSpot];
                Vector3 pos = myTransform.localPosition;
                pos.x = slideXmin;
                myTransform.localPosition = pos;
                cameraOverlayScript.startDisplay();
                myRenderer.enabled = true;
                pictureTaken = true;
            }
            // The grey tint carries the current alpha into the overlay material every frame while
            // the picture is visible.
            Color overColor = new Color(0.5f, 0.5f, 0.5f, closeUpAlpha);
            overlayMaterial.SetColor("_TintColor", overColor);
            cameraOverlayScript.enabled = true;
        }
        else
        {
            myRenderer.enabled = false;
            pictureTaken = false;
            cameraOverlayScript.enabled = false;
        }
    }

    /// <summary>
    /// Forces the overlay to full alpha with a white tint and enables the graves camera. The next
    /// Update's switchGraves recomputes alpha from its own rules.
    /// </summary>
    public virtual void devRender ()
    {
        closeUpAlpha = maxAlpha;
        gravesCamera.enabled = true;
        renderer.enabled = true;
        Color overColor = new Color (1, 1, 1, closeUpAlpha);
        overlayMaterial.SetColor("_TintColor", overColor);
        cameraOverlayScript.enabled = true;
    }

    public void Main ()
    {
    }
}
