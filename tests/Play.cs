// Helpers for the tests: a game from the player's own scenes, run without pacing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static Game New(int seed = 1)
	{
		Game game = new Game(false, seed);
		game.Frame();
		return game;
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static AvatarAnimation Her { get { return Get<AvatarAnimation>("Avatar"); } }

	public static Vector3 At { get { return GameObject.Find("Avatar").transform.position; } }

	public static Animation Clips { get { return GameObject.Find("Avatar/Model").animation; } }

	public static List<Happened> Heard(string kind) { return FrameLoop.TakeHappened().Where(h => h.Kind == kind).ToList(); }

	public static bool Drawn(string text) { return FrameLoop.Draws.Any(d => d.Text == text); }

	/// <summary>Runs frames until the condition holds, at most the given game seconds; whether it held.</summary>
	public static bool Until(this Game game, Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds; t += Game.FrameTime)
		{
			if (condition()) return true;
			game.Frame();
		}
		return condition();
	}

	/// <summary>Drags up, and down when past it, until she stands within 0.1 of the bench along z.</summary>
	public static void WalkToBench(this Game game)
	{
		for (int i = 0; i < 40; i++)
		{
			float ahead = At.z - Her.bench.position.z;
			if (Math.Abs(ahead) < 0.1f) return;
			game.Drag(0, ahead > 0 ? 100 : -100, Math.Max(0.05f, Math.Abs(ahead) / 0.4f));
			game.Frames(1);
		}
	}

	/// <summary>Walks to the bench and waits until she sits.</summary>
	public static void Sit(this Game game)
	{
		game.WalkToBench();
		Assert.True(game.Until(() => Her.sitting == 1, 6));
	}
}
