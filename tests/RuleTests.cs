// The rules that the jobs rest on, where a real fault could hide; related cases grouped. To reach
// a case quickly, some tests set her place directly.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Moves her straight onto the ground at (x, z) and sets her yaw, skipping any walking, so a
	/// test starts in the exact case it checks.
	/// </summary>
	static void Place(float x, float z, float yaw = 0)
	{
		Transform her = GameObject.Find("Avatar").transform;
		her.position = new Vector3(x, 0, z);
		her.rotation = Quaternion.Euler(0, yaw, 0);
	}

	/// <summary>
	/// The fade is read as the one box drawn with empty text; Single throws if it is absent or
	/// drawn twice, so call this only once the fade is known to be drawn.
	/// </summary>
	static float FadeBox { get { return FrameLoop.Draws.Single(d => d.Kind == "Box" && d.Text == "").Alpha; } }

	[Fact]
	public void SitWindow_OnlyLinedUpWithTheBenchAndStillForThreeSeconds()
	{
		Game g = Play.New();
		Place(0, 5.15f);
		// At 2.9 seconds she is ready but not yet seated; 0.3 more crosses the three-second mark
		// and she sits.
		g.Frames(2.9f);
		Assert.Equal(1, Play.Her.readyToSit);
		Assert.Equal(0, Play.Her.sitting);
		g.Frames(0.3f);
		Assert.Equal(1, Play.Her.sitting);
		// too far along the path, off to the side, turned away
		foreach (float[] at in new[] { new[] { 0, 5.25f, 0 }, new[] { -0.55f, 5, 0 }, new[] { 0, 5, 5f } })
		{
			g = Play.New();
			Place(at[0], at[1], at[2]);
			g.Frames(5);
			Assert.Equal(0, Play.Her.readyToSit);
			Assert.Equal(0, Play.Her.sitting);
		}
	}

	[Fact]
	public void GateFade_NothingBeforeThirtyFiveARampToThirtyNineThenOneWayToBlack()
	{
		Game g = Play.New();
		g.Frames(9);
		Place(0, 34.9f);
		g.Frame();
		Assert.DoesNotContain(FrameLoop.Draws, d => d.Kind == "Box" && d.Text == "");
		foreach (float z in new[] { 35.5f, 38, 38.9f })
		{
			Place(0, z);
			g.Frame();
			// The alpha is checked against (z - 35) / 8: z 38 gives 0.375 and z 38.9 gives 0.4875.
			Assert.Equal((z - 35) / 8, FadeBox, 3);
		}
		Place(0, 39.2f);
		g.Frames(1);
		// Stepping back to 33 after passing 39.2 must not undo the fade; it still reaches full
		// black and Restart appears.
		Place(0, 33);
		Assert.True(g.Until(() => Play.Drawn("Restart"), 5));
		Assert.Equal(1, FadeBox);
	}

	[Fact]
	public void SubtitleTimings_MinutesAndTenthsCountedFromTheSongsStart()
	{
		Game g = Play.New();
		Subtitles subtitles = Play.Get<Subtitles>("Interface/Subtitles");
		subtitles.subtitles = new[] { new TextAsset("words", "first\nsecond") };
		// Each time is minutes:tenths, so "0:55" to "0:80" shows "first" from 5.5 to 8.0 seconds
		// and "1:5" to "1:15" shows "second" from 60.5 to 61.5.
		subtitles.lyricsTime = new TextAsset("timings", "0:55\t0:80\n1:5\t1:15");
		Play.Her.enabled = false;
		Play.Get<AudioSource>("Avatar").Play();
		GUIText text = subtitles.guiText;
		float[] times = { 5.4f, 0.2f, 2.6f, 52.2f, 0.3f, 1 };
		string[] shown = { "", "first", "", "", "second", "" };
		for (int i = 0; i < times.Length; i++)
		{
			// The waits add up to 5.4, 5.6, 8.2, 60.4, 60.7 and 61.7 seconds, each just before or
			// after a timing edge.
			g.Frames(times[i]);
			Assert.Equal(shown[i], text.text);
		}
	}

	[Fact]
	public void CameraZoom_AStepAsideZoomsOutEitherSideUpToFive()
	{
		Game g = Play.New();
		Transform view = GameObject.Find("Main Camera").transform;
		// At x 1.9 the camera does not zoom; 2.5 adds 1.5 to its z, and -4.5 reaches the cap of 5.
		float[] xs = { 1.9f, 2.5f, -4.5f, 0 }, zoom = { 0, 1.5f, 5, 0 };
		for (int i = 0; i < xs.Length; i++)
		{
			Place(xs[i], 33);
			g.Frames(3);
			Assert.Equal(36 + zoom[i], view.position.z, 1);
		}
	}

	[Fact]
	public void InfoButton_OpaqueForAMinuteThenFading()
	{
		Game g = Play.New();
		g.Frames(59);
		Assert.Equal(1, FrameLoop.Draws.Single(d => d.Text == "info button").Alpha);
		g.Frames(31);
		Assert.Equal(0.5f, FrameLoop.Draws.Single(d => d.Text == "info button").Alpha, 2);
	}

	[Fact]
	public void Footsteps_NoneWhileStillAndNeverCloserThanHalfASecond()
	{
		Game g = Play.New();
		g.Frames(5);
		Assert.DoesNotContain(Play.Heard("sound"), h => h.Text.StartsWith("step"));
		// Pressing and then holding the mouse 100 pixels lower keeps her walking for all 450
		// frames.
		Input.SetMouse(384, 512, true);
		g.Frame();
		Input.SetMouse(384, 612, true);
		List<float> steps = new List<float>();
		for (int i = 0; i < 30 * 15; i++)
		{
			g.Frame();
			// Heard takes the happenings, so each frame sees only its own new sounds.
			if (Play.Heard("sound").Any(h => h.Text.StartsWith("step"))) steps.Add(Time.time);
		}
		Assert.True(steps.Count > 8);
		for (int i = 1; i < steps.Count; i++) Assert.True(steps[i] - steps[i - 1] > 0.5f);
	}

	[Fact]
	public void Birds_NeverPickThePerchTheyLandOn()
	{
		Game g = Play.New();
		g.Frames(1);
		List<BirdMotion> birds = FrameLoop.Objects.Select(o => o.GetComponent<BirdMotion>()).Where(b => b != null).ToList();
		int landings = 0;
		for (int i = 0; i < 30 * 60; i++)
		{
			// Spots are saved before the frame, so a bird that lands during it can be compared
			// with the spot it was flying to.
			Dictionary<BirdMotion, int> before = birds.ToDictionary(b => b, b => b.randomSpot);
			List<BirdMotion> flying = birds.Where(b => b.flying).ToList();
			g.Frame();
			foreach (BirdMotion bird in flying.Where(b => !b.flying))
			{
				landings++;
				Assert.NotEqual(before[bird], bird.randomSpot);
			}
		}
		// More than 20 landings ensure the check actually ran.
		Assert.True(landings > 20);
	}
}
