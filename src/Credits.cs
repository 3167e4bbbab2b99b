/*
 * Plays a timed title sequence through OnGUI, with one texture per entry chosen by languageID;
 * each entry fades in, holds and fades out. Start fills the per-entry tables. OnGUI moves
 * currentLine on when creditsTime passes its start time and fades the entry in. It holds the entry
 * at full alpha for its lineTimes value and then fades it out. GUIFade writes guiAlpha, which
 * OnGUI applies to GUI.color. After the last entry the component disables itself.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class Credits : MonoBehaviour
{
	public GUIStyle creditsStyle;
	
	public int languageID;
	
	public UnityEngine.Texture[] totTexture;
	
	public UnityEngine.Texture[] titleTexture;
	
	public UnityEngine.Texture[] authorTexture;
	
	public UnityEngine.Texture[] instructTexture;
	
	public float creditsTime;
	
	public UnityScript.Lang.Array creditsLines;
	
	public float[] creditsStart;
	
	public int currentLine;
	
	private float guiAlpha;
	
	public string creditsText;
	
	public float maxAlpha;
	
	public float maxTime;
	
	public float[] lineTimes;
	
	public UnityScript.Lang.Array creditsPositions;
	
	public UnityEngine.Texture[] textures;
	
	public Material textMaterial;
	
	public float textureHeight;
	
	public UnityScript.Lang.Array creditsY;
	
	private bool nofade;
	
	public Credits()
	{
		creditsText = string.Empty;
		maxAlpha = 1f;
		nofade = true;
	}
	
	public virtual void Start()
	{
		// Entries 0 and 1 share a texture. Entry 0 is never drawn, because guiAlpha is still 0
		// until the first advance.
		textures = (UnityEngine.Texture[])new UnityScript.Lang.Array(new object[]
		{
			totTexture[languageID],
			totTexture[languageID],
			titleTexture[languageID],
			authorTexture[languageID],
			instructTexture[languageID]
		}).ToBuiltin(typeof(UnityEngine.Texture));
		creditsLines = new UnityScript.Lang.Array();
		creditsLines[0] = string.Empty;
		creditsLines[1] = "Example Studio presents";
		creditsLines[2] = string.Empty;
		creditsLines[3] = "by Jane Example & John Example";
		creditsLines[4] = "Press ESC for credits and instructions.";
		creditsPositions = new UnityScript.Lang.Array();
		creditsPositions[0] = TextAnchor.UpperCenter;
		creditsPositions[1] = TextAnchor.UpperCenter;
		creditsPositions[2] = TextAnchor.MiddleCenter;
		creditsPositions[3] = TextAnchor.LowerCenter;
		creditsPositions[4] = TextAnchor.LowerCenter;
		creditsY = new UnityScript.Lang.Array();
		creditsY[0] = 0;
		creditsY[1] = Screen.height * -0.4f;
		creditsY[2] = 0;
		creditsY[3] = Screen.height * 0.4f;
		creditsY[4] = Screen.height * 0.4f;
		// Start writes indexes 0 to 4 here, so creditsStart and lineTimes need at least five
		// entries. Entry n appears once creditsTime passes creditsStart[n-1], so entry 1 appears
		// at 20 s, entry 4 at 80 s, and the sequence ends after 100 s.
		creditsStart[0] = 20;
		creditsStart[1] = 40;
		creditsStart[2] = 60;
		creditsStart[3] = 80;
		creditsStart[4] = 100;
		lineTimes[0] = 0;
		lineTimes[1] = 5;
		lineTimes[2] = 10;
		lineTimes[3] = 5;
		lineTimes[4] = 5;
	}
	
	public virtual void OnGUI()
	{
		// OnGUI runs for every GUI event; time is counted once a frame, at the repaint.
		if (Event.current.type == EventType.Repaint)
		{
			creditsTime += Time.deltaTime;
		}
		if (!(creditsTime <= creditsStart[currentLine]))
		{
			if (currentLine < creditsLines.length - 1)
			{
				currentLine++;
				creditsText = (string)creditsLines[currentLine];
				creditsStyle.alignment = (TextAnchor)creditsPositions[currentLine];
				StartCoroutine_Auto(GUIFade(0f, maxAlpha, 2f));
			}
			else
			{
				enabled = false;
				guiAlpha = 0;
			}
		}
		Color color;
		color = GUI.color;
		color.a = guiAlpha;
		GUI.color = color;
		if (!(guiAlpha <= 0))
		{
			if (nofade)
			{
				int textureWidth;
				textureWidth = 320;
				// The height keeps the aspect of a 320-wide image, and the 0.001 terms avoid
				// dividing by a zero width. A 640 by 100 texture gives floor(320.001 / 640.001 *
				// 100) = 50.
				textureHeight = Mathf.Floor((textureWidth + 0.001f) / (textures[currentLine].width + 0.001f) * textures[currentLine].height);
				float textureY;
				// Entries 0 and 1 sit near the top, entry 2 is centred, and later entries end at
				// 95% of the screen height.
				if (currentLine < 2)
				{
					textureY = Screen.height * 0.05f;
				}
				else if (currentLine == 2)
				{
					textureY = Screen.height * 0.5f - textureHeight * 0.5f;
				}
				else
				{
					textureY = Screen.height * 0.95f - textureHeight;
				}
				Graphics.DrawTexture(new Rect(0f, textureY, Screen.width, textureHeight), textures[currentLine]);
			}
			else
			{
				float lineY;
				lineY = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(creditsY[currentLine]);
				GUI.DrawTexture(new Rect(0f, lineY, Screen.width, Screen.height), textures[currentLine], ScaleMode.ScaleToFit, true, 0f);
			}
		}
		// This exact comparison holds because GUIFade finishes by writing end itself.
		if (guiAlpha == maxAlpha)
		{
			if (Event.current.type == EventType.Repaint)
			{
				maxTime += Time.deltaTime;
			}
			if (!(maxTime <= lineTimes[currentLine]))
			{
				// Restarting the hold timer with the fade-out keeps later calls from starting more
				// fade-outs while alpha is still at maxAlpha.
				StartCoroutine_Auto(GUIFade(maxAlpha, 0f, 2f));
				maxTime = 0;
			}
		}
		else
		{
			maxTime = 0;
		}
	}
	
	public virtual IEnumerator GUIFade(float start, float end, float length)
	{
		float i;
		i = 0;
		while (i <= 1f)
		{
			guiAlpha = Mathf.Lerp(start, end, i);
			yield return null;
			// i grows by deltaTime/length each frame, so a fade spans about length seconds before
			// the final assignment.
			i += Time.deltaTime * (1 / length);
		}
		guiAlpha = end;
	}
}
