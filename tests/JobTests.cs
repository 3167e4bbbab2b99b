// One short test for each job of the game, from the player's own scenes through the frame loop,
// with input as a person gives it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact starts a fresh game with Play.New, drives the returned Game by seconds of frames,
/// drags, clicks and keys, then checks components found by scene path, what Play.Heard drains and
/// the draws in FrameLoop.Draws; a loop of 30 * n frames is n seconds at the rate Framerate_ reads
/// back.
/// </summary>
public class JobTests
{
	[Fact]
	public void Start_TheLoaderHandsOverToTheLevelAndRemovesItself()
	{
		Game g = Play.New();
		// Right after Play.New the level log must hold exactly the loader and then Scenes.Level,
		// in that order.
		Assert.Equal(new[] { "loader", Scenes.Level }, Play.Heard("level").Select(h => h.Text));
		Assert.True(Play.Get<Fade>("Main Camera").enabled);
		Assert.True(Play.Get<Credits3D>("Interface/Credits3D").enabled);
		Assert.True(Play.Get<AvatarControl>("Avatar").enabled);
		Assert.True(Play.Her.enabled);
		Renderer splash = Play.Get<Renderer>("Loader/Splash");
		// A splash alpha of 0.4 to 0.6 at half a second, and no Loader at 1.1 seconds, bound both
		// the fade and the loader's removal to about one second.
		g.Frames(0.5f);
		Assert.InRange(splash.material.color.a, 0.4f, 0.6f);
		g.Frames(0.6f);
		Assert.Null(GameObject.Find("Loader"));
	}

	[Fact]
	public void Walk_DragsWalkHerForwardAndBackAndTurnHer()
	{
		Game g = Play.New();
		// Dragging up for seven seconds walks her forward, which lowers z, to between 30.6 and
		// 31.1, with whichever head walk was picked playing.
		g.Drag(0, 100, 7);
		Assert.InRange(Play.At.z, 30.6f, 31.1f);
		Assert.Contains(Play.Her.currentWalk, new[] { "walk head up", "walk head down" });
		Assert.True(Play.Clips.IsPlaying(Play.Her.currentWalk));
		float z = Play.At.z;
		// Dragging down walks her backwards, raising z by 0.55 to 0.8 in two seconds; dragging
		// right for two seconds turns her yaw to 20 to 70 degrees, and three seconds without input
		// bring back idle.
		g.Drag(0, -100, 2);
		Assert.InRange(Play.At.z, z + 0.55f, z + 0.8f);
		Assert.True(Play.Clips.IsPlaying("walk backwards"));
		g.Drag(100, 0, 2);
		Assert.InRange(GameObject.Find("Avatar").transform.rotation.eulerAngles.y, 20, 70);
		Assert.True(Play.Clips.IsPlaying("turn right"));
		g.Frames(3);
		Assert.True(Play.Clips.IsPlaying("idle"));
	}

	[Fact]
	public void Footsteps_SoundAtTheStepFramesOfWalksAndTurns()
	{
		Game g = Play.New();
		g.Drag(0, 100, 4);
		List<Happened> walking = Play.Heard("sound").Where(h => h.Text.StartsWith("step")).ToList();
		Assert.InRange(walking.Count, 2, 5);
		Assert.All(walking, h => Assert.Equal(0.6f, h.Volume, 3));
		g.Frames(2);
		// The result is dropped: the call clears the sounds of the two idle seconds, so the list
		// below holds only the turn's steps, which must come at half the walking volume.
		Play.Heard("sound");
		g.Drag(100, 0, 4);
		List<Happened> turning = Play.Heard("sound").Where(h => h.Text.StartsWith("step")).ToList();
		Assert.NotEmpty(turning);
		Assert.All(turning, h => Assert.Equal(0.3f, h.Volume, 3));
	}

	[Fact]
	public void SitAndGetUp_StillAtTheBenchSheSitsHearsTheSongAndGetsUp()
	{
		Game g = Play.New();
		g.WalkToBench();
		AvatarAnimation her = Play.Her;
		// Still at the bench, half a second sets readyToSit to 1 and lookFactor below -0.1, and
		// sitting must reach 1 within three more seconds.
		g.Frames(0.5f);
		Assert.Equal(1, her.readyToSit);
		Assert.True(her.lookFactor < -0.1f);
		Assert.True(g.Until(() => her.sitting == 1, 3));
		Assert.True(Play.Clips.IsPlaying("sit down"));
		AudioSource song = Play.Get<AudioSource>("Avatar");
		// The song is silent 4.5 seconds after she sat and playing a second later, so it starts
		// 4.5 to 5.5 seconds into the sit and then grows louder.
		g.Frames(4.5f);
		Assert.True(Play.Clips.IsPlaying("sit"));
		Assert.False(song.isPlaying);
		g.Frames(1);
		Assert.True(song.isPlaying);
		float volume = song.volume;
		g.Frames(2);
		Assert.True(song.volume > volume);
		// Half a second of forward drag makes sitting -1 with the get up clip, then 0 within three
		// seconds; after that the song fades and a forward drag lowers z by more than 0.4.
		g.Drag(0, 100, 0.5f);
		Assert.Equal(-1, her.sitting);
		Assert.True(Play.Clips.IsPlaying("get up"));
		Assert.True(g.Until(() => her.sitting == 0, 3));
		volume = song.volume;
		g.Frames(1);
		Assert.True(song.volume < volume);
		float z = Play.At.z;
		g.Drag(0, 100, 2);
		Assert.True(Play.At.z < z - 0.4f);
	}

	[Fact]
	public void Subtitles_EachLineShowsBetweenItsStartAndEndInBothTexts()
	{
		Game g = Play.New();
		g.Sit();
		AudioSource song = Play.Get<AudioSource>("Avatar");
		Assert.True(g.Until(() => song.isPlaying, 7));
		GUIText text = Play.Get<GUIText>("Interface/Subtitles"), under = Play.Get<GUIText>("Interface/Subtitles under");
		g.Frames(7.5f);
		Assert.Equal("", text.text);
		g.Frames(1);
		Assert.Equal("(words of the song, line 1)", text.text);
		Assert.Equal(text.text, under.text);
		g.Frames(6);
		Assert.Equal("", under.text);
		g.Frames(2);
		Assert.Equal("(words of the song, line 2)", text.text);
	}

	[Fact]
	public void Face_SheBlinksMovesHerJawAndGlances()
	{
		Game g = Play.New();
		AvatarFace face = Play.Get<AvatarFace>("Avatar");
		bool closed = false, reopened = false, jaw = false, glance = false;
		// Thirty seconds of frames, each reading being localEulerAngles.z in degrees: a lid above
		// 288 counts as closed and back under 262 afterwards as reopened, the jaw must once come
		// within 0.5 of 252.83 and an eye must once leave 270 by more than 3.
		for (int i = 0; i < 30 * 30; i++)
		{
			g.Frame();
			float lid = face.leftLid.localEulerAngles.z;
			reopened |= closed && lid < 262;
			closed |= lid > 288;
			jaw |= Math.Abs(face.jaw.localEulerAngles.z - 252.83f) < 0.5f;
			glance |= Math.Abs(face.leftEye.localEulerAngles.z - 270) > 3;
		}
		Assert.True(closed && reopened && jaw && glance);
	}

	[Fact]
	public void Camera_FollowsHerAlongThePathAndZoomsOutAfterALongSit()
	{
		Game g = Play.New();
		g.Frames(2);
		Camera view = Play.Get<Camera>("Main Camera");
		Assert.Equal(60, view.fieldOfView, 2);
		Assert.Equal(36, view.transform.position.z, 1);
		Assert.Equal(1.8f, view.transform.position.y, 2);
		g.Sit();
		g.Frames(2);
		// along is her z over 30, and each camera value is a Lerp by it: at z 15, along 0.5 gives
		// field of view 50, height 1.4, a tilt of 2.5 degrees and a camera z of 15 + 4 = 19.
		float along = Play.At.z / 30;
		Assert.Equal(Mathf.Lerp(40, 60, along), view.fieldOfView, 2);
		Assert.Equal(Mathf.Lerp(1, 1.8f, along), view.transform.position.y, 2);
		Assert.Equal(Mathf.Lerp(0, 5, along), view.transform.rotation.eulerAngles.x, 1);
		float z = view.transform.position.z;
		Assert.Equal(Play.At.z + Mathf.Lerp(5, 3, along), z, 1);
		g.Frames(40);
		Assert.True(view.transform.position.z > z + 0.5f);
	}

	[Fact]
	public void Atmosphere_ColoursFollowThePathAndTheCloudsAndTheSkyScrolls()
	{
		Game g = Play.New();
		g.Frames(1);
		Atmosphere air = Play.Get<Atmosphere>("Atmosphere");
		Light sun = Play.Get<Light>("Sun");
		// After a second the sun's red equals cloudFactor, the fog's red is half of it and the
		// shadow map's red its complement, so red 0.8 gives fog 0.4 and shadow 0.2.
		Assert.Equal(air.cloudFactor, sun.color.r, 3);
		Assert.Equal(sun.color.r * 0.5f, RenderSettings.fogColor.r, 3);
		Assert.Equal(1 - sun.color.r, air.shadowMap.color.r, 3);
		HashSet<float> clouds = new HashSet<float>();
		Vector2 floor = Play.Get<Renderer>("Floor").material.mainTextureOffset;
		Vector2 sky = air.GetComponent<SkyMotion>().theSkybox.mainTextureOffset;
		for (int i = 0; i < 30 * 20; i++)
		{
			g.Frame();
			// Red times 20, rounded, sorts it into steps of 0.05; more than three steps met in
			// twenty seconds show the clouds changing the light.
			clouds.Add(Mathf.Round(sun.color.r * 20));
		}
		Assert.True(clouds.Count > 3);
		Assert.True(Play.Get<Renderer>("Floor").material.mainTextureOffset.x > floor.x);
		Assert.True(air.GetComponent<SkyMotion>().theSkybox.mainTextureOffset.x > sky.x);
		g.WalkToBench();
		// At the bench the green is cloudFactor times Lerp(1.5, 1, z / 10): 1.25 times at z 5, and
		// 1 times from z 10 on, because Lerp clamps.
		Assert.Equal(air.cloudFactor * Mathf.Lerp(1.5f, 1, Play.At.z / 10), sun.color.g, 3);
	}

	[Fact]
	public void Soundscape_LayersFollowHerPlaceDuckUnderTheSongAndTheWindGusts()
	{
		Game g = Play.New();
		AudioSource outside = Play.Get<AudioSource>("AmbienceOutside"), inside = Play.Get<AudioSource>("AmbienceInside");
		AudioSource center = Play.Get<AudioSource>("AmbienceCenter");
		AudioSource wind = Play.Get<AudioSource>("AmbienceWind");
		Sounds sounds = Play.Get<Sounds>("Sounds");
		HashSet<float> gusts = new HashSet<float>();
		for (int i = 0; i < 30 * 20; i++)
		{
			g.Frame();
			gusts.Add(Mathf.Round(wind.volume * 100));
		}
		Assert.True(gusts.Count > 3);
		// At the start the outside layer is an eighth of maxSXvolume, the inside above 0.1, the
		// centre silent and maxSXvolume above 0.9; fifteen seconds into a sit the centre sounds,
		// the inside is under 0.01 and maxSXvolume under 0.6.
		Assert.Equal(0.125f * sounds.maxSXvolume, outside.volume, 2);
		Assert.True(inside.volume > 0.1f);
		Assert.Equal(0, center.volume, 3);
		Assert.True(sounds.maxSXvolume > 0.9f);
		g.Sit();
		g.Frames(15);
		Assert.True(center.volume > 0.01f);
		Assert.True(inside.volume < 0.01f);
		Assert.True(sounds.maxSXvolume < 0.6f);
	}

	[Fact]
	public void SoundsAround_NearTheCentreAClickAtHerAndTheCityJumps()
	{
		Game g = Play.New();
		Play.Heard("sound");
		g.Click(100, 100);
		Assert.Contains(Play.Heard("sound"), h => h.Text == "space1" && h.Volume == 1);
		HashSet<float> city = new HashSet<float>();
		for (int i = 0; i < 30 * 20; i++)
		{
			g.Frame();
			city.Add(GameObject.Find("City").transform.position.x);
		}
		Assert.DoesNotContain(Play.Heard("sound"), h => h.Text.StartsWith("space"));
		Assert.True(city.Count > 2);
		// City x must take more than two values in twenty seconds, all but the first lying 100 to
		// 200 from zero on either side.
		Assert.All(city.Skip(1), x => Assert.InRange(Math.Abs(x), 100, 200));
		g.WalkToBench();
		Play.Heard("sound");
		g.Frames(20);
		// No space sound came unprompted in those twenty seconds at the start, but twenty seconds
		// at the bench must bring some, each at a volume of 0.01 to 0.9.
		List<Happened> around = Play.Heard("sound").Where(h => h.Text.StartsWith("space")).ToList();
		Assert.NotEmpty(around);
		Assert.All(around, h => Assert.InRange(h.Volume, 0.01f, 0.9f));
	}

	[Fact]
	public void Clock_ReadsTheMachineClockAndTheBellStrikes()
	{
		Game g = Play.New();
		g.Frame();
		Clock clock = Play.Get<Clock>("Clock");
		Func<string, int> read = name => (int)typeof(Clock).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(clock);
		DateTime now = DateTime.Now;
		// A twelve-hour face: machine hour 0 reads 12, 13 reads 1 and 12 stays 12. Minutes may lag
		// by one, and + 60 % 60 keeps that check right across the hour, as machine 0 against clock
		// 59 gives 1.
		Assert.Equal((now.Hour + 11) % 12 + 1, read("hours"));
		Assert.InRange((now.Minute - read("minutes") + 60) % 60, 0, 1);
		// the last stroke of the hour, which falls on the machine's seconds that divide by five
		clock.chime = true;
		// A chimecount one below the hour puts the clock on its last stroke; TakeHappened then
		// empties the record so only this stroke's sounds are counted.
		clock.chimecount = read("hours") - 1;
		FrameLoop.TakeHappened();
		Stopwatch wall = Stopwatch.StartNew();
		// Real time must pass, up to six seconds at about 10 ms a frame, which is enough to reach
		// the next seconds value divisible by five; then exactly one ding and one bell are
		// expected.
		while (clock.chime && wall.Elapsed.TotalSeconds < 6)
		{
			g.Frame();
			Thread.Sleep(10);
		}
		Assert.False(clock.chime);
		Assert.Equal(0, read("seconds") % 5);
		List<Happened> heard = FrameLoop.TakeHappened();
		Assert.Single(heard, h => h.Text == "ding");
		Assert.Single(heard, h => h.Text == "bell");
	}

	[Fact]
	public void Birds_FiveMoreFlyToPerchesSitAndFlyOnAudibly()
	{
		Game g = Play.New();
		g.Frames(3);
		List<GameObject> birds = FrameLoop.Objects.Where(o => o.GetComponent<BirdMotion>() != null).ToList();
		Assert.Equal(new[] { "Bird", "Bird0", "Bird1", "Bird2", "Bird3", "Bird4" }, birds.Select(b => b.name));
		GameObject[] perches = GameObject.FindGameObjectsWithTag("spot");
		List<Vector3> perchedAt = perches.Select(p => p.transform.position).ToList();
		HashSet<string> landed = new HashSet<string>(), flewOn = new HashSet<string>();
		for (int i = 0; i < 30 * 60; i++)
		{
			g.Frame();
			foreach (GameObject bird in birds)
			{
				// A bird not flying counts as landed, and one flying after a landing as flown on;
				// each frame the flying mesh must show only in flight, the sitting mesh only at
				// rest, and its audio play only in flight. The leading slash asks for a root
				// object.
				bool flying = bird.GetComponent<BirdMotion>().flying;
				if (!flying) landed.Add(bird.name);
				else if (landed.Contains(bird.name)) flewOn.Add(bird.name);
				Assert.Equal(flying, GameObject.Find("/" + bird.name + "/Armature_Fly/Bird_Flying").renderer.enabled);
				Assert.Equal(!flying, GameObject.Find("/" + bird.name + "/Armature_Sit/Bird_Sitting").renderer.enabled);
				Assert.Equal(flying, bird.audio.isPlaying);
			}
		}
		// All six must land and take off again within the minute, the perches tagged spot must not
		// move, and each flying texture must be one of the three looks.
		Assert.Equal(6, flewOn.Count);
		Assert.Equal(perchedAt, perches.Select(p => p.transform.position));
		string[] looks = { "redbreast flying", "sparrow flying", "bird flying" };
		Assert.All(birds, b => Assert.Contains(GameObject.Find("/" + b.name + "/Armature_Fly/Bird_Flying").renderer.material.mainTexture.name, looks));
	}

	[Fact]
	public void CloseUp_FadesInAfterTwentySecondsOfSittingWithTheSong()
	{
		Game g = Play.New();
		g.Sit();
		CloseUpInWorld inWorld = Play.Get<CloseUpInWorld>("Close-up overlay");
		Func<Drawn, bool> closeUp = d => d.Kind == "Box" && d.Rect.width == Screen.width && d.Text.StartsWith("render texture");
		// At 19.5 seconds into the sit there is no close-up draw and closeUpAlpha is 0; by 22.5
		// both must be above zero.
		g.Frames(19.5f);
		Assert.Equal(0, inWorld.closeUpAlpha);
		Assert.DoesNotContain(FrameLoop.Draws, d => closeUp(d));
		g.Frames(3);
		Assert.True(inWorld.closeUpAlpha > 0);
		Assert.Contains(FrameLoop.Draws, d => closeUp(d) && d.Alpha > 0);
		Renderer shown = Play.Get<Renderer>("Close-up overlay 2");
		Assert.True(shown.enabled && Play.Get<Renderer>("Close-up overlay").enabled);
		Assert.True(shown.material.color.a > 0);
		HashSet<string> pictures = new HashSet<string>();
		for (int i = 0; i < 30 * 30; i++)
		{
			g.Frame();
			foreach (string overlay in new[] { "Close-up overlay", "Close-up overlay 2" })
			{
				Material m = Play.Get<Renderer>(overlay).material;
				// An overlay counts as showing once its alpha passes 0.35; over thirty seconds at
				// least two overlay and texture pairs must show, each a close-up picture.
				if (m.color.a > 0.35f) pictures.Add(overlay + ": " + m.mainTexture.name);
			}
		}
		Assert.True(pictures.Count >= 2);
		Assert.All(pictures, p => Assert.Contains(": close-up picture", p));
	}

	[Fact]
	public void GravePictures_AfterFortyFiveSecondsOfTheSongOneFadesInAndOut()
	{
		Game g = Play.New();
		g.Sit();
		Renderer picture = Play.Get<Renderer>("Grave pictures");
		// Still hidden 44 seconds into the sit; within a minute it must show with tint alpha above
		// 0.1 as a grave picture, then hide again within another minute.
		g.Frames(44);
		Assert.False(picture.enabled);
		Assert.True(g.Until(() => picture.enabled && picture.material.GetColor("_TintColor").a > 0.1f, 60));
		Assert.StartsWith("grave picture", picture.material.mainTexture.name);
		Assert.True(g.Until(() => !picture.enabled, 60));
	}

	[Fact]
	public void Credits3D_OneLineAtATimeFromTenSecondsGoneWithTheOverlay()
	{
		Game g = Play.New();
		Credits3D credits = Play.Get<Credits3D>("Interface/Credits3D");
		// Timed from the start: no line at 9.5 seconds, exactly one at 10.5 with alpha 0.2 to 0.8,
		// fully shown at 12.5; guiAlpha is 0 at 15, the one line shown at 20.5 is the title, and
		// Escape then removes Credits3D.
		g.Frames(9.5f);
		Assert.DoesNotContain(credits.renderers, r => r.enabled);
		g.Frames(1);
		Renderer line = Assert.Single(credits.renderers, r => r.enabled);
		Assert.Equal("Example Studio presents", line.name);
		Assert.InRange(line.material.color.a, 0.2f, 0.8f);
		g.Frames(2);
		Assert.Equal(1, line.material.color.a);
		g.Frames(2.5f);
		Assert.Equal(0, credits.guiAlpha);
		g.Frames(5.5f);
		Assert.Equal("(title)", Assert.Single(credits.renderers, r => r.enabled).name);
		g.Key(KeyCode.Escape);
		Assert.Null(GameObject.Find("Interface/Credits3D"));
	}

	[Fact]
	public void Credits2D_TitlePicturesFadeInAndOutInTurnFromTwentySeconds()
	{
		Game g = Play.New();
		// The studio picture is absent at 19.5 seconds, at alpha 0.3 to 0.7 at 21, full at 23 and
		// gone at 30; the title picture is drawn at 41.
		g.Frames(19.5f);
		Assert.False(Play.Drawn("studio picture"));
		g.Frames(1.5f);
		Assert.InRange(FrameLoop.Draws.Single(d => d.Text == "studio picture").Alpha, 0.3f, 0.7f);
		g.Frames(2);
		Assert.Equal(1, FrameLoop.Draws.Single(d => d.Text == "studio picture").Alpha);
		g.Frames(7);
		Assert.False(Play.Drawn("studio picture"));
		g.Frames(11);
		Assert.True(Play.Drawn("title picture"));
	}

	[Fact]
	public void InfoOverlay_OpensWithTheNagInTheTrialClicksThroughAndQuits()
	{
		Game g = Play.New();
		Instructions info = Play.Get<Instructions>("_System");
		// Half a second after the first click the info shows the buy page; a click at (384, 990)
		// records a url, a click mid-screen turns to the Trial 1.01 page, and another one closes
		// the info.
		g.Click(730, 990);
		g.Frames(0.5f);
		Assert.True(info.showingInfo);
		Assert.True(Play.Drawn("buy"));
		g.Click(384, 990);
		Assert.Contains(Play.Heard("url"), h => h.Text.EndsWith("/iBuy.html"));
		g.Click(384, 500);
		g.Frame();
		Assert.False(Play.Drawn("buy"));
		Assert.True(Play.Drawn("Trial 1.01"));
		g.Click(384, 500);
		g.Frames(0.5f);
		Assert.False(info.showingInfo);
		// Menu shows the Trial 1.01 page, where the instructions picture's right edge must equal
		// the x of the last Box drawn on its row, so the two meet edge to edge; Escape closes it
		// and a second Escape opens it on the buy page.
		g.Key(KeyCode.Menu);
		g.Frames(0.5f);
		Assert.True(Play.Drawn("Trial 1.01"));
		Rect picture = FrameLoop.Draws.Single(d => d.Text == "instructions").Rect;
		Assert.Equal(FrameLoop.Draws.Last(d => d.Kind == "Box" && d.Rect.y == picture.y && d.Rect.x > 0).Rect.x, picture.x + picture.width, 3);
		g.Key(KeyCode.Escape);
		g.Frames(0.5f);
		Assert.False(info.showingInfo);
		g.Key(KeyCode.Escape);
		g.Frames(0.5f);
		Assert.True(Play.Drawn("buy"));
		// Quit ends the program itself, so it is tried on the player as a child process
		string commands = Path.GetTempFileName();
		// The child player runs these commands; it must echo the first wait and show Quit, never
		// echo the click, and exit with a non-zero code.
		File.WriteAllLines(commands, new[] { "key Menu", "wait 1", "click 384 980", "wait 1" });
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "player.dll"));
		start.ArgumentList.Add(commands);
		using (Process player = Process.Start(start))
		{
			string shown = player.StandardOutput.ReadToEnd();
			player.WaitForExit();
			Assert.Contains("> wait 1", shown);
			Assert.Contains("Quit", shown);
			Assert.DoesNotContain("> click 384 980", shown);
			Assert.NotEqual(0, player.ExitCode);
		}
		File.Delete(commands);
	}

	[Fact]
	public void Gate_DarkensPastThirtyFiveGoesBlackPastThirtyNineAndRestarts()
	{
		Game g = Play.New();
		g.Frames(9);
		g.Drag(0, -100, 12);
		float z = Play.At.z;
		Assert.InRange(z, 36, 37.5f);
		// The plain dark Box has alpha (1 - (39 - z) / 4) * 0.5, which is 0 at z 35, 0.25 at z 37
		// and 0.5 at z 39.
		Assert.Equal((1 - (39 - z) / 4) * 0.5f, FrameLoop.Draws.Single(d => d.Kind == "Box" && d.Text == "").Alpha, 3);
		g.Drag(0, -100, 10);
		// Ten more seconds backwards must bring up Restart within six, with the dark Box at full
		// alpha, the buy picture and text shown and Credits3D removed.
		Assert.True(g.Until(() => Play.Drawn("Restart"), 6));
		Assert.Equal(1, FrameLoop.Draws.First(d => d.Kind == "Box" && d.Text == "").Alpha);
		Assert.True(Play.Drawn("buy"));
		Assert.Contains(FrameLoop.Draws, d => d.Text.StartsWith("Buy the full version"));
		Assert.Null(GameObject.Find("Interface/Credits3D"));
		Play.Heard("level");
		// The level log was emptied just before, so the restart click must log the loader and the
		// level again and put her back at z 33.
		g.Click(384, 967);
		g.Frame();
		Assert.Equal(new[] { "loader", Scenes.Level }, Play.Heard("level").Select(h => h.Text));
		Assert.Equal(33, Play.At.z);
	}

	[Fact]
	public void Death_InTheTrialALongSitNeverKillsHerAndNoNewGameShows()
	{
		Game g = Play.New();
		g.Sit();
		g.Frames(150);
		Death death = Play.Get<Death>("Avatar");
		// After two and a half minutes seated in the trial she is alive and still sitting, with
		// neither version flag set, no die clip, no New game and the cursor hidden.
		Assert.False(death.fullVersion || death.restartVersion);
		Assert.False(death.dead);
		Assert.Equal(1, Play.Her.sitting);
		Assert.False(Play.Clips.IsPlaying("die"));
		Assert.False(Play.Drawn("New game"));
		Assert.False(Screen.showCursor);
	}

	[Fact]
	public void Framerate_AGUITextShowsTheFramesPerSecond()
	{
		Game g = Play.New();
		g.Frames(1);
		Assert.Equal("30.00", Play.Get<GUIText>("Interface/Framerate").text);
	}

	[Fact]
	public void FullScreenRender_ACameraRendersIntoAScreenSizedTextureDrawnOverTheLeft()
	{
		Game g = Play.New();
		g.Frame();
		Camera render = Play.Get<Camera>("Render camera");
		Assert.True(render.enabled);
		Assert.Equal(Screen.width, render.targetTexture.width);
		Assert.Equal(Screen.height, render.targetTexture.height);
		// The render target is Screen's size, 768 by 1024, and exactly one draw is 0.6 of the
		// width, 460.8, by the full height.
		Drawn box = FrameLoop.Draws.Single(d => d.Rect.width == Screen.width * 0.6f);
		Assert.Equal(Screen.height, box.Rect.height);
		Assert.StartsWith("render texture", box.Text);
	}

	[Fact]
	public void Scenery_FarGravesHiddenUntilNearShadowsAndAFlatBlobShadowAtHerFeet()
	{
		Game g = Play.New();
		// A child named Flowers goes under Grave 1 before the first frame, so the grave checks
		// below run with that extra child.
		new GameObject("Flowers").transform.parent = GameObject.Find("Graves/Grave 1").transform;
		g.Frames(1);
		Quaternion tilt = GameObject.Find("Look").transform.rotation;
		g.Frame();
		Assert.Equal(tilt, GameObject.Find("Look").transform.rotation);
		Func<int, bool> shown = i => Play.Get<Renderer>("Graves/Grave " + i).enabled;
		// At the start graves 1, 2 and 5 are shown and 3 and 4 hidden; at the bench 3 and 4 must
		// show too.
		Assert.True(shown(1) && shown(2) && !shown(3) && !shown(4) && shown(5));
		Renderer wall = Play.Get<Renderer>("Chapel/Chapel wall");
		Assert.False(wall.receiveShadows || wall.castShadows);
		Assert.True(Play.Get<Renderer>("Chapel/Path").receiveShadows);
		g.WalkToBench();
		Assert.True(shown(3) && shown(4));
		g.Drag(100, 0, 2);
		g.Drag(0, 100, 3);
		// After a turn and a walk the blob shadow clone under Feet sits at her x and z, at height
		// 0.01, turned 90 degrees about x so it lies flat.
		Transform blob = GameObject.Find("Feet/Blob shadow(Clone)").transform;
		Assert.Equal(Play.At.x, blob.position.x, 3);
		Assert.Equal(Play.At.z, blob.position.z, 3);
		Assert.Equal(0.01f, blob.position.y, 3);
		Assert.Equal(90, blob.rotation.eulerAngles.x, 0);
	}
}
