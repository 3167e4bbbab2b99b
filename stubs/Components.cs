// Stand-in for UnityEngine's components and assets: Camera, Light, Renderer, Material, MeshFilter,
// GUIText, Animation and its states, AudioSource, CharacterController, textures, fonts, clips,
// text assets, GUIStyle and the enums that src/ names. Nothing is drawn or heard: the frame loop
// records what would be.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	/// <summary>
	/// Only Escape and Menu exist here, unlike Unity's full key list, so Game.Run accepts no other
	/// key name.
	/// </summary>
	public enum KeyCode { Escape, Menu }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Texture : Object
	{
		public int width, height;
		public Texture(string name, int width, int height) { this.name = name; this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTexture(int width, int height, int depth) : base("render texture " + width + "x" + height, width, height) { this.depth = depth; }
	}

	public class Font : Object { public Font(string name) { this.name = name; } }

	public class Shader : Object { }

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class GUIStyle { public TextAnchor alignment; }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material(string name) { this.name = name; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0); }

		internal Material Copy()
		{
			Material m = new Material(name) { mainTexture = mainTexture, mainTextureOffset = mainTextureOffset };
			foreach (KeyValuePair<string, Color> c in colors) m.colors[c.Key] = c.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true, castShadows = true, receiveShadows = true;
		public Material material = new Material("Default");

		internal override Component CopyTo(GameObject owner)
		{
			Renderer r = (Renderer)base.CopyTo(owner);
			r.material = material.Copy();
			return r;
		}
	}

	public class MeshFilter : Component { }

	public class Light : Behaviour { public Color color = Color.white; }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public Material material;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		public RenderTexture targetTexture;

		/// <summary>x and y from 0 to 1 across the view, z the distance in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x * 2 - 1) * halfWidth, (position.y * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class CharacterController : Component
	{
		/// <summary>Moves by speed per second across the ground; y is left as it is.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			// This ignores gravity and collisions and always returns true, while Unity's
			// SimpleMove also applies gravity and returns whether it ends grounded.
			transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float time;
		float level = 1;

		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			time = 0;
			FrameLoop.Record("sound", clip.name, volume);
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		/// <summary>Plays the clip once from a new object that goes when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip.length);
		}

		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			time += dt;
			if (time < clip.length) return;
			if (loop) time -= clip.length;
			else Stop();
		}

		internal override Component CopyTo(GameObject owner)
		{
			AudioSource s = (AudioSource)base.CopyTo(owner);
			s.volume = volume;
			return s;
		}
	}

	public class AnimationState
	{
		public string name;
		public float length, time, speed = 1, weight;
		public int layer;
		public WrapMode wrapMode;
		internal bool playing;
		internal float targetWeight, fadeRate;

		internal void Halt()
		{
			playing = false;
			time = 0;
			weight = 0;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		/// <summary>For the states whose own wrapMode is Default.</summary>
		public WrapMode wrapMode;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		/// <summary>For the host that builds the scene: a clip of that length under that name.</summary>
		public void AddClip(string name, float length) { states.Add(new AnimationState { name = name, length = length }); }

		public void Play(string name)
		{
			// A name with no clip throws here, as in CrossFade and IsPlaying, where Unity's Play
			// returns false and IsPlaying returns false.
			AnimationState state = this[name];
			foreach (AnimationState s in states)
				if (s != state && s.layer == state.layer) s.Halt();
			state.playing = true;
			state.time = 0;
			state.weight = state.targetWeight = 1;
		}

		public void CrossFade(string name) { CrossFade(name, 0.3f); }

		/// <summary>Brings the state in over fadeLength and fades the others of its layer out.</summary>
		public void CrossFade(string name, float fadeLength)
		{
			AnimationState state = this[name];
			float rate = fadeLength > 0 ? 1 / fadeLength : float.PositiveInfinity;
			if (!state.playing)
			{
				state.playing = true;
				state.time = 0;
				state.weight = 0;
			}
			state.targetWeight = 1;
			state.fadeRate = rate;
			foreach (AnimationState s in states)
			{
				if (s == state || s.layer != state.layer || !s.playing) continue;
				s.targetWeight = 0;
				s.fadeRate = rate;
			}
		}

		public void Stop() { foreach (AnimationState s in states) s.Halt(); }

		public bool IsPlaying(string name) { return this[name].playing; }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.playing) continue;
				s.time += s.speed * dt;
				float step = s.fadeRate * dt;
				s.weight = s.weight < s.targetWeight ? Math.Min(s.targetWeight, s.weight + step) : Math.Max(s.targetWeight, s.weight - step);
				WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				// Once and ClampForever both halt once the time passes the length here; in Unity,
				// ClampForever keeps playing its last frame.
				if ((s.targetWeight == 0 && s.weight <= 0) || (mode != WrapMode.Loop && s.time > s.length)) s.Halt();
			}
		}

		internal override Component CopyTo(GameObject owner)
		{
			Animation a = (Animation)base.CopyTo(owner);
			foreach (AnimationState s in states)
				a.states.Add(new AnimationState { name = s.name, length = s.length, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode });
			return a;
		}
	}
}
