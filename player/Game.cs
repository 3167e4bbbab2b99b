// The host's part of a running game: frames of 1/30 s (paced to the wall clock, or as fast as
// they run), the typed commands as a person's input, and a plain account of what a person would
// see and hear.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public class Game
{
	/// <summary>
	/// Each Frame advances game time by exactly this step, whatever the wall clock does, so after n
	/// frames Time.time is n/30 s.
	/// </summary>
	public const float FrameTime = 1 / 30f;
	/// <summary>
	/// Handed to FrameLoop.Reset as the screen size; Drag presses at the centre, 384, 512, and
	/// Click flips y against Height.
	/// </summary>
	public const int Width = 768, Height = 1024;
	readonly bool paced;
	readonly Stopwatch clock = Stopwatch.StartNew();
	/// <summary>
	/// Frames run since construction; together with clock it gives the wall time at which each
	/// frame should end.
	/// </summary>
	long frames;

	/// <summary>Starts from the loader scene. Paced, frames keep to the wall clock as in a player.</summary>
	public Game(bool paced, int seed)
	{
		this.paced = paced;
		// Reset empties FrameLoop's scene list, so it has to come before Register, or the scenes
		// just added would be lost.
		FrameLoop.Reset(seed, Width, Height);
		Scenes.Register();
		// The loader's objects are only built here; their Awake and Start come with the first
		// Frame.
		FrameLoop.Start("loader");
	}

	public void Frame()
	{
		FrameLoop.Frame(FrameTime);
		frames++;
		if (!paced) return;
		// How many milliseconds the frame count is ahead of the clock: after frame 30 the target
		// is 1000 ms, so at 700 ms elapsed it sleeps 300 ms. When it is behind, it does not sleep,
		// and no frame is skipped.
		double ahead = frames * FrameTime * 1000 - clock.Elapsed.TotalMilliseconds;
		if (ahead > 0) Thread.Sleep((int)ahead);
	}

	public void Frames(float seconds)
	{
		// Rounds to whole frames: 1 s gives 30, 0.1 s gives 3, and 0.01 s or a negative time gives
		// none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
	}

	/// <summary>S seconds with no input.</summary>
	public void Wait(float seconds)
	{
		// Leaves the cursor where it is but lifts the button, so a press held from before ends.
		Input.SetMouse(Input.mousePosition.x, Input.mousePosition.y, false);
		Frames(seconds);
	}

	/// <summary>Presses at the screen's centre, moves dx right and dy up, holds, releases.</summary>
	public void Drag(float dx, float dy, float seconds)
	{
		Input.SetMouse(Width / 2, Height / 2, true);
		// One frame with the press at the centre before the move, so scripts see where it began.
		Frame();
		Input.SetMouse(Width / 2 + dx, Height / 2 + dy, true);
		// The pointer jumps to the offset in one step and stays there; with the press and release
		// frames, the drag takes the rounded count plus two frames.
		Frames(seconds);
		Input.SetMouse(Width / 2 + dx, Height / 2 + dy, false);
		Frame();
	}

	/// <summary>Presses and releases at x, y from the top left, as GUI rects are counted.</summary>
	public void Click(float x, float y)
	{
		// Input counts y from the bottom, so Click(100, 50) sets the mouse to y 974. A GUI rect
		// takes the click on the release frame, when the button is up after being down.
		Input.SetMouse(x, Height - y, true);
		Frame();
		Input.SetMouse(x, Height - y, false);
		Frame();
	}

	public void Key(KeyCode key)
	{
		// The key is held for one frame, then cleared for one.
		Input.SetKey(key);
		Frame();
		Input.SetKey(null);
		Frame();
	}

	/// <summary>Carries out one command line; the reason when it cannot be read, else null.</summary>
	public string Run(string line)
	{
		// Splits on runs of any whitespace, so extra spaces between words do no harm.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// n[0] stays 0; n[i] gets word i as a number.
		float[] n = new float[w.Length];
		// Every argument must read as an invariant-culture number, except after key: "click 1,5 3"
		// stops at "1,5".
		for (int i = 1; i < w.Length; i++)
			if (!float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]) && w[0] != "key")
				return "not a number: " + w[i];
		KeyCode key;
		// Word counts and non-negative durations are checked here, so "wait -1" gets the
		// unknown-command reply; key names match without regard to case.
		if (w[0] == "wait" && w.Length == 2 && n[1] >= 0) Wait(n[1]);
		else if (w[0] == "drag" && w.Length == 4 && n[3] >= 0) Drag(n[1], n[2], n[3]);
		else if (w[0] == "click" && w.Length == 3) Click(n[1], n[2]);
		else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out key)) Key(key);
		else return "unknown command (wait S, drag DX DY S, click X Y, key Escape|Menu): " + line;
		return null;
	}

	/// <summary>
	/// Two decimals with a dot, whatever the culture: 0.5 gives "0.50".
	/// </summary>
	static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }

	static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		// Null when no object has that name or it has no T.
		return go ? go.GetComponent<T>() : null;
	}

	/// <summary>What a person would see and hear now, and what happened since the last report.</summary>
	public string Report()
	{
		StringBuilder o = new StringBuilder();
		o.AppendLine("time " + F(Time.time) + " s, cursor " + (Screen.showCursor ? "shown" : "hidden"));
		// Her lines appear only in the level, since the loader has no Avatar.
		AvatarAnimation her = Find<AvatarAnimation>("Avatar");
		if (her)
		{
			Transform t = her.transform;
			// Every clip still marked playing, with its current blend weight, including clips that
			// are fading out.
			IEnumerable<string> playing = from AnimationState s in her.avatar.animation where her.avatar.animation.IsPlaying(s.name) select s.name + " " + F(s.weight);
			o.AppendLine("avatar at " + t.position + " yaw " + F(t.rotation.eulerAngles.y) + ", sitting " + her.sitting + " for " + F(her.sitTime)
				+ " s, ready to sit " + her.readyToSit + ", head turn " + F(her.lookFactor) + "; clips: " + string.Join(", ", playing));
			AvatarFace face = her.GetComponent<AvatarFace>();
			o.AppendLine("face: lids " + F(face.leftLid.localEulerAngles.z) + ", jaw " + F(face.jaw.localEulerAngles.z) + ", eyes " + face.leftEye.localEulerAngles);
		}
		Camera view = Find<Camera>("Main Camera");
		if (view) o.AppendLine("camera at " + view.transform.position + " pitch " + F(view.transform.rotation.eulerAngles.x) + ", field of view " + F(view.fieldOfView));
		Light sun = Find<Light>("Sun");
		if (sun) o.AppendLine("sun " + sun.color + ", fog " + RenderSettings.fogColor + (RenderSettings.fog ? "" : " (off)"));
		// Birds are found among all live objects by their BirdMotion and split by its flying flag.
		List<BirdMotion> birds = FrameLoop.Objects.Select(b => b.GetComponent<BirdMotion>()).Where(b => b != null).ToList();
		if (birds.Count > 0) o.AppendLine("birds: " + birds.Count(b => b.flying) + " flying, " + birds.Count(b => !b.flying) + " sitting");
		Credits3D credits = Find<Credits3D>("Interface/Credits3D");
		// Only the first enabled credit line is reported.
		Renderer line = credits ? credits.renderers.FirstOrDefault(r => r.enabled) : null;
		if (line) o.AppendLine("3D credit: \"" + line.name + "\" alpha " + F(line.material.color.a));
		foreach (Renderer r in Shown("Close-up overlay", "Close-up overlay 2"))
			o.AppendLine("close-up overlay: " + (r.material.mainTexture ? r.material.mainTexture.name : "none") + " alpha " + F(r.material.color.a));
		foreach (Renderer r in Shown("Grave pictures"))
			o.AppendLine("grave picture: " + r.material.mainTexture + " alpha " + F(r.material.GetColor("_TintColor").a));
		LevelOfDetail graves = Find<LevelOfDetail>("Graves");
		if (graves)
		{
			Renderer[] all = graves.GetComponentsInChildren<Renderer>();
			// Lists the objects whose renderer receives shadows but casts none.
			o.AppendLine("graves shown " + all.Count(r => r.enabled) + " of " + all.Length + "; shadows received by "
				+ string.Join(", ", FrameLoop.Objects.Where(g => g.renderer != null && g.renderer.receiveShadows && !g.renderer.castShadows).Select(g => g.name)));
		}
		GameObject blob = GameObject.Find("Feet/Blob shadow(Clone)");
		if (blob) o.AppendLine("blob shadow at " + blob.transform.position + " pitch " + F(blob.transform.rotation.eulerAngles.x));
		foreach (GUIText text in FrameLoop.Objects.Select(g => g.guiText).Where(g => g != null && g.text != ""))
			o.AppendLine("text " + text.name + ": \"" + text.text + "\"");
		// Only what was drawn in the last frame, since FrameLoop clears the list at the start of
		// each frame.
		foreach (Drawn d in FrameLoop.Draws)
			o.AppendLine("gui " + d.Kind + " " + d.Rect + " \"" + d.Text + "\" alpha " + F(d.Alpha));
		foreach (AudioSource s in FrameLoop.Objects.Select(g => g.audio).Where(s => s != null && s.isPlaying))
			o.AppendLine("playing " + s.clip.name + " from " + s.name + " at " + s.transform.position + ", volume " + F(s.volume));
		// TakeHappened empties the record, so each event is reported once, by the first Report
		// after it.
		foreach (Happened h in FrameLoop.TakeHappened())
			o.AppendLine(h.Kind + " " + h.Text + (h.Kind == "sound" ? " volume " + F(h.Volume) : ""));
		return o.ToString();
	}

	static IEnumerable<Renderer> Shown(params string[] names)
	{
		// Names that are not found, or whose renderer is disabled, are skipped.
		return names.Select(n => Find<Renderer>(n)).Where(r => r && r.enabled);
	}
}
