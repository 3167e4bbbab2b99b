/*
 * Runs the same timed sequence as Credits, using renderers instead of OnGUI. Each entry's material
 * alpha follows guiAlpha, and creditsCamera renders only while that alpha is above zero. Start
 * hides every renderer. Update advances, holds and fades entries through GUIFade, and
 * removeCredits destroys the object after the last start time.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Credits3D : MonoBehaviour
{
	public Renderer[] renderers;
	
	public Camera creditsCamera;

	public float creditsTime;
	
	public UnityScript.Lang.Array creditsLines;
	
	public float[] creditsStart;
	
	public int currentLine;
	
	public float guiAlpha;
	
	public float maxAlpha;
	
	public float maxTime;
	
	public float[] lineTimes;
	
	public Credits3D()
	{
		maxAlpha = 1f;
	}
	
	public virtual void Start()
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			Renderer lineRenderer = renderers[i];
			Color color;
			color = lineRenderer.material.color;
			color.a = 0;
			lineRenderer.material.color = color;
			lineRenderer.enabled = false;
		}
		// Entry n shows once creditsTime passes creditsStart[n-1]: entry 1 at 10 s, entry 4 at 40
		// s, and removal after 50 s. renderers and lineTimes need an entry for every index
		// currentLine reaches.
		creditsStart[0] = 10;
		creditsStart[1] = 20;
		creditsStart[2] = 30;
		creditsStart[3] = 40;
		creditsStart[4] = 50;
		lineTimes[0] = 0;
		lineTimes[1] = 2.5f;
		lineTimes[2] = 5f;
		lineTimes[3] = 2.5f;
		lineTimes[4] = 2.5f;
	}
	
	public virtual void Update()
	{
		creditsTime += Time.deltaTime;
		if (!(creditsTime <= creditsStart[currentLine]))
		{
			// Every renderer is hidden before the next one is enabled, so only the current entry
			// can be visible.
			for (int i = 0; i < renderers.Length; i++)
			{
				renderers[i].enabled = false;
			}
			if (currentLine < creditsStart.Length - 1)
			{
				currentLine++;
				renderers[currentLine].enabled = true;
				StartCoroutine_Auto(GUIFade(0f, maxAlpha, 1f));
			}
			else
			{
				removeCredits();
			}
		}
		if (!(guiAlpha <= 0))
		{
			creditsCamera.enabled = true;
			Color color;
			color = renderers[currentLine].material.color;
			color.a = guiAlpha;
			renderers[currentLine].material.color = color;
		}
		else
		{
			creditsCamera.enabled = false;
		}
		if (guiAlpha == maxAlpha)
		{
			maxTime += Time.deltaTime;
			if (!(maxTime <= lineTimes[currentLine]))
			{
				StartCoroutine_Auto(GUIFade(maxAlpha, 0f, 1f));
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
			i += Time.deltaTime * (1 / length);
		}
		guiAlpha = end;
	}
	
	public virtual void removeCredits()
	{
		enabled = false;
		guiAlpha = 0;
		UnityEngine.Object.Destroy(gameObject);
	}
}
