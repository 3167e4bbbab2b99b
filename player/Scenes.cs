// The engine's part that the scene files would play: the two scenes that the scripts load, built
// in code with only the objects that the scripts look up or whose fields need a value. Art is a
// blank placeholder: a name, and a size or a length.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Scene builders for FrameLoop; each runs inside FrameLoop.LoadScene after the roots that are not
/// kept have gone.
/// </summary>
public static class Scenes
{
	/// <summary>The level's name, as loadLevel.Start asks for it (build index 1).</summary>
	public const string Level = "TheGraveyard";

	public static void Register()
	{
		// Registration order is the build order: the loader gets index 0 and Level index 1, the
		// number OnLevelWasLoaded receives, so these two calls must not swap.
		FrameLoop.AddScene("loader", BuildLoader);
		FrameLoop.AddScene(Level, BuildLevel);
	}

	/// <summary>A new object at x, y, z from its parent, or from the origin for a root.</summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x, y, z are taken from the parent; a root's
		// values are world coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Renderer WithRenderer(GameObject go)
	{
		Renderer r = go.AddComponent<Renderer>();
		// Each renderer gets its own material named after its object, so a colour or texture set
		// on one leaves the others as they are, and the report can tell them apart.
		r.material = new Material(go.name);
		return r;
	}

	/// <summary>
	/// Every texture here is 256 by 256; only its name shows in reports.
	/// </summary>
	static Texture Tex(string name) { return new Texture(name, 256, 256); }

	static AudioSource Source(GameObject go, string clip, float length, bool loop)
	{
		// A new source is stopped; callers that want it heard call Play.
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = new AudioClip(clip, length);
		s.loop = loop;
		return s;
	}

	static void BuildLoader()
	{
		GameObject loader = Make("Loader");
		// The loader carries DontDestroy, and its three renderers are its children.
		loader.AddComponent<DontDestroy>();
		loadLevel load = loader.AddComponent<loadLevel>();
		load.bgR = WithRenderer(Make("Background", loader.transform));
		load.splashR = WithRenderer(Make("Splash", loader.transform));
		load.loadingR = WithRenderer(Make("Loading", loader.transform));
	}

	static void BuildLevel()
	{
		// Reset turns fog off, so only the level has it; in the loader the report adds "(off)".
		RenderSettings.fog = true;
		// One style object is shared by every field below, so a change made through any of them
		// shows in all.
		GUIStyle style = new GUIStyle();

		// the avatar, her model with its clips, and her face
		GameObject avatar = Make("Avatar", null, 0, 0, 33);
		avatar.AddComponent<CharacterController>();
		// The song source is silent and not started; its clip lasts 180 s.
		Source(avatar, "song", 180, false).volume = 0;
		GameObject model = Make("Model", avatar.transform);
		Animation clips = model.AddComponent<Animation>();
		// Names and lengths pair up by index, so both arrays must keep the same count, 18; a
		// script asking for a name not listed gets null from the Animation indexer.
		string[] names = { "idle", "walk normal", "walk head up", "walk head down", "walk backwards", "turn left", "turn right", "sit down", "sit", "get up", "halt", "empty", "idle1", "idle2", "sit1", "sit2", "dead", "die" };
		float[] lengths = { 4, 1.6f, 1.6f, 1.6f, 1.8f, 2.6f, 2.6f, 2, 4, 2, 1.5f, 1, 3, 3, 3, 3, 2, 3 };
		for (int i = 0; i < names.Length; i++) clips.AddClip(names[i], lengths[i]);
		GameObject head = Make("Head", model.transform, 0, 1.5f, 0);
		AvatarControl control = avatar.AddComponent<AvatarControl>();
		control.avatar = model;
		// FrameLoop sends disabled scripts Awake but not Start or Update until something enables
		// them; the same holds for AvatarAnimation, Fade and Credits3D below.
		control.enabled = false;
		AvatarAnimation animation = avatar.AddComponent<AvatarAnimation>();
		animation.avatar = model;
		animation.head = head;
		animation.enabled = false;
		AvatarFace face = avatar.AddComponent<AvatarFace>();
		face.blinkRot = new float[2];
		face.leftLid = Make("Left lid", head.transform).transform;
		face.rightLid = Make("Right lid", head.transform).transform;
		face.jaw = Make("Jaw", head.transform).transform;
		face.leftEye = Make("Left eye", head.transform).transform;
		face.rightEye = Make("Right eye", head.transform).transform;
		Death death = avatar.AddComponent<Death>();
		death.avatar = model;
		avatar.AddComponent<checkSong>();
		// The bench is a root of its own, half a unit to the side at z 5, further down the path.
		animation.bench = Make("Bench", null, 0.5f, 0, 5).transform;

		// the system, the overlay and the camera
		GameObject system = Make("_System");
		GameSystem game = system.AddComponent<GameSystem>();
		Instructions instructions = system.AddComponent<Instructions>();
		androidButtons buttons = system.AddComponent<androidButtons>();
		game.blackTexture = Tex("black");
		game.instructionsScript = instructions;
		instructions.infoButtonTx = Tex("info button");
		instructions.buttonStyle = style;
		instructions.instructionsStyle = style;
		instructions.buyTx = new[] { Tex("buy") };
		instructions.instructionsTx = new[] { Tex("instructions") };
		instructions.totUrl = Tex("studio link");
		instructions.textMaterial = new Material("text");
		instructions.androidScript = buttons;
		buttons.instructionsScript = instructions;

		GameObject mainCamera = Make("Main Camera", null, 0, 1.8f, 36);
		// Yawed 180 degrees to look toward lower z, where she stands, and pitched 5 degrees down.
		mainCamera.transform.rotation = Quaternion.Euler(5, 180, 0);
		game.mainCamera = mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<Follow>().target = avatar.transform;
		Fade fade = mainCamera.AddComponent<Fade>();
		fade.enabled = false;
		fade.avatarPos = avatar.transform;
		fade.totStyle = style;
		fade.fadeTexture = Tex("black");
		fade.totUrl = Tex("studio link");
		fade.buyTexture = Tex("buy");
		fade.instructionS = instructions;

		// the interface: 3D credits, subtitles, 2D credits, frame rate
		GameObject ui = Make("Interface");
		GameObject credits3D = Make("Credits3D", ui.transform, 0, 2, 30);
		Credits3D lines = credits3D.AddComponent<Credits3D>();
		lines.enabled = false;
		// Each credit line's object is named by its text, which is what the report prints as the
		// visible 3D credit; the five lines match the five-slot arrays below.
		string[] credited = { "(studio picture)", "Example Studio presents", "(title)", "by Jane Example & John Example", "Press ESC for credits and instructions." };
		lines.renderers = Array.ConvertAll(credited, line => WithRenderer(Make(line, credits3D.transform)));
		lines.creditsCamera = Make("Credits camera", credits3D.transform).AddComponent<Camera>();
		lines.creditsStart = new float[5];
		lines.lineTimes = new float[5];

		// The subtitles and the text under them each get a GUIText; the report prints any whose
		// text is not empty.
		GameObject subtitlesObject = Make("Subtitles", ui.transform);
		subtitlesObject.AddComponent<GUIText>();
		GameObject under = Make("Subtitles under", ui.transform);
		under.AddComponent<GUIText>();
		Subtitles subtitles = subtitlesObject.AddComponent<Subtitles>();
		subtitles.titleFonts = new[] { new Font("subtitle font") };
		subtitles.titleMaterials = new[] { new Material("subtitle") };
		subtitles.titleUnderFonts = new[] { new Font("subtitle font") };
		subtitles.titleUnderMaterials = new[] { new Material("subtitle outline") };
		subtitles.subtitlesUnder = under;
		// Read from an assets folder beside the program when the level is built; if either file is
		// missing, File.ReadAllText throws and the build stops there.
		string assets = Path.Combine(AppContext.BaseDirectory, "assets");
		subtitles.subtitles = new[] { new TextAsset("words", File.ReadAllText(Path.Combine(assets, "words.txt"))) };
		subtitles.lyricsTime = new TextAsset("timings", File.ReadAllText(Path.Combine(assets, "timings.txt")));

		Credits credits = Make("Credits", ui.transform).AddComponent<Credits>();
		credits.creditsStyle = style;
		credits.totTexture = new[] { Tex("studio picture") };
		credits.titleTexture = new[] { Tex("title picture") };
		credits.authorTexture = new[] { Tex("authors picture") };
		credits.instructTexture = new[] { Tex("instructions line") };
		credits.creditsStart = new float[5];
		credits.lineTimes = new float[5];

		GameObject framerate = Make("Framerate", ui.transform);
		framerate.AddComponent<GUIText>();
		framerate.AddComponent<Framerate>();

		// sound: soundscape, footsteps, sounds in space, the city and the clock
		GameObject soundsObject = Make("Sounds");
		soundsObject.AddComponent<Sounds>().avatarLocation = avatar.transform;
		FootSteps steps = soundsObject.AddComponent<FootSteps>();
		steps.avatar = model;
		AudioClip[] step = new AudioClip[10];
		// Clips step1 to step10, each 0.4 s long.
		for (int i = 0; i < 10; i++) step[i] = new AudioClip("step" + (i + 1), 0.4f);
		steps.step1 = step[0]; steps.step2 = step[1]; steps.step3 = step[2]; steps.step4 = step[3]; steps.step5 = step[4];
		steps.step6 = step[5]; steps.step7 = step[6]; steps.step8 = step[7]; steps.step9 = step[8]; steps.step10 = step[9];
		soundTest test = soundsObject.AddComponent<soundTest>();
		// Substring(8) drops the eight letters of "Ambience", so "AmbienceWind" gives the clip
		// "wind". Each layer plays at once and loops every 60 s, so it is in every report and
		// leaves one sound event at load.
		foreach (string layer in new[] { "AmbienceOutside", "AmbienceInside", "AmbienceCenter", "AmbienceWind" })
			Source(Make(layer), layer.Substring(8).ToLowerInvariant(), 60, true).Play();

		SoundsInSpace space = Make("Sound space", null, 0, 0, 8).AddComponent<SoundsInSpace>();
		space.avatar = avatar.transform;
		AudioClip[] around = new AudioClip[8];
		for (int i = 0; i < 8; i++) around[i] = new AudioClip("space" + (i + 1), 2);
		space.sound1 = around[0]; space.sound2 = around[1]; space.sound3 = around[2]; space.sound4 = around[3];
		space.sound5 = around[4]; space.sound6 = around[5]; space.sound7 = around[6]; space.sound8 = around[7];
		// The test script gets the same SoundsInSpace and avatar as the sound space.
		test.mySounds = space;
		test.avatarT = avatar.transform;
		// The city stands 150 units to one side; its loop plays from load.
		GameObject city = Make("City", null, 150, 0, 20);
		city.AddComponent<SoundsFromCity>();
		Source(city, "city", 30, true).Play();
		GameObject clock = Make("Clock", null, -3, 8, 2);
		clock.AddComponent<Clock>();
		// The bell is set up but not started.
		Source(clock, "bell", 4, false);

		// birds: the template, its perches and the flock
		GameObject bird = Make("Bird", null, 2, 0.1f, 20);
		bird.AddComponent<BirdMotion>();
		bird.AddComponent<BirdAnimation>();
		Animation wings = bird.AddComponent<Animation>();
		wings.AddClip("Fly", 1);
		wings.AddClip("Poses", 2);
		// Fly and Poses keep the Default wrap mode, so this Loop applies to them and they run
		// until stopped.
		wings.wrapMode = WrapMode.Loop;
		// The flap loop is not started here.
		Source(bird, "flap", 1, true);
		BirdAppearance looks = bird.AddComponent<BirdAppearance>();
		looks.redbreastFlyTX = Tex("redbreast flying");
		looks.redbreastSitTX = Tex("redbreast sitting");
		looks.sparrowFlyTX = Tex("sparrow flying");
		looks.sparrowSitTX = Tex("sparrow sitting");
		// The flying and sitting armatures each hold one renderer, with its own texture on its
		// material.
		WithRenderer(Make("Bird_Flying", Make("Armature_Fly", bird.transform).transform)).material.mainTexture = Tex("bird flying");
		WithRenderer(Make("Bird_Sitting", Make("Armature_Sit", bird.transform).transform)).material.mainTexture = Tex("bird sitting");
		// Each row is the x, y, z of one perch, down the path from z 30 to z 6.
		float[,] perches = { { -2, 1, 30 }, { 2, 1.2f, 22 }, { -1.5f, 0.8f, 12 }, { 1.5f, 0.6f, 6 } };
		for (int i = 0; i < 4; i++)
		{
			GameObject perch = Make("Perch " + (i + 1), null, perches[i, 0], perches[i, 1], perches[i, 2]);
			// All four perches carry the tag "spot" and half scale.
			perch.tag = "spot";
			perch.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
		Make("Birds").AddComponent<Birds>();

		// light, fog, clouds and sky
		Atmosphere atmosphere = Make("Atmosphere").AddComponent<Atmosphere>();
		GameObject sky = Make("Sky");
		WithRenderer(sky);
		atmosphere.sky = sky;
		// Named "Sun" so the report finds its light.
		atmosphere.sun = Make("Sun", null, 0, 50, 0);
		atmosphere.sun.AddComponent<Light>();
		atmosphere.closeUpLight = Make("Close-up light");
		atmosphere.closeUpLight.AddComponent<Light>();
		atmosphere.shadowMap = new Material("shadow map");
		atmosphere.avatar = avatar.transform;
		GameObject floor = Make("Floor");
		WithRenderer(floor);
		// Cloud and sky motion share the Atmosphere object; the clouds get the floor.
		atmosphere.gameObject.AddComponent<CloudMotion>().floor = floor;
		atmosphere.gameObject.AddComponent<SkyMotion>().theSkybox = new Material("skybox");

		// the close-up: its camera, and the overlay with its two pictures
		GameObject closeCamera = Make("Close-up camera");
		Camera closeLens = closeCamera.AddComponent<Camera>();
		// Disabled, so FrameLoop sends this camera's scripts no OnPreRender or OnPostRender until
		// it is turned on.
		closeLens.enabled = false;
		CloseUp closeUp = closeCamera.AddComponent<CloseUp>();
		closeUp.avatarLocation = avatar.transform;
		closeUp.totStyle = style;
		closeCamera.AddComponent<NoFog>();
		// This name and "Close-up overlay 2" are the two the report lists as close-up overlays.
		GameObject overlay = Make("Close-up overlay");
		CloseUpInWorld inWorld = overlay.AddComponent<CloseUpInWorld>();
		inWorld.closeCamera = closeLens;
		inWorld.avatar = avatar.transform;
		overlay.AddComponent<CameraOverlay>().mainCamera = game.mainCamera;
		WithRenderer(overlay);
		fadeTextures pictures = overlay.AddComponent<fadeTextures>();
		pictures.overlayTextures = new[] { Tex("close-up picture 1"), Tex("close-up picture 2"), Tex("close-up picture 3") };
		pictures.deadTexture = Tex("dead picture");
		pictures.deathScript = death;
		pictures.closeUpScript = inWorld;
		pictures.yourRenderer = WithRenderer(Make("Close-up overlay 2"));
		// Death and the overlay pictures hold each other.
		death.overlayTexturesScript = pictures;

		// the grave pictures
		GameObject gravePictures = Make("Grave pictures");
		GraveSpotting spotting = gravePictures.AddComponent<GraveSpotting>();
		GameObject gravesCamera = Make("Graves camera");
		spotting.gravesCamera = gravesCamera.AddComponent<Camera>();
		spotting.gravesCamera.enabled = false;
		// One spot 20 units up in the sky, then five near the ground that alternate sides down the
		// path.
		spotting.skySpot = Make("Sky spot", null, 0, 20, 10).transform;
		spotting.spotA = Make("Spot A", null, -3, 1, 25).transform;
		spotting.spotB = Make("Spot B", null, 3, 1, 20).transform;
		spotting.spotC = Make("Spot C", null, -3, 1, 15).transform;
		spotting.spotD = Make("Spot D", null, 3, 1, 10).transform;
		spotting.spotE = Make("Spot E", null, -2, 1, 4).transform;
		spotting.overlayTextures = new[] { Tex("grave picture 1"), Tex("grave picture 2"), Tex("grave picture 3") };
		// Six empty slots.
		spotting.spots = new Transform[6];
		gravePictures.AddComponent<CameraOverlay>().mainCamera = game.mainCamera;
		// The overlay material is the Grave pictures renderer's own, so what the script sets on it
		// is what the report shows; its _TintColor alpha reads 0 until set, because a new material
		// holds only _Color.
		spotting.overlayMaterial = WithRenderer(gravePictures).material;

		// scenery: graves far down the path, shadows, the blob shadow at her feet
		GameObject graves = Make("Graves", null, 0, 0, 20);
		graves.AddComponent<MeshFilter>();
		WithRenderer(graves);
		graves.AddComponent<LevelOfDetail>().mainCamera = mainCamera.transform;
		float[] graveZ = { 30, 24, 14, 8, 3 };
		for (int i = 0; i < graveZ.Length; i++)
		{
			// Even indices go to x -2 and odd ones to x 2; only the fifth grave, at z 3, is tagged
			// to receive shadows.
			GameObject grave = Make("Grave " + (i + 1), graves.transform, i % 2 == 0 ? -2 : 2, 0, graveZ[i] - 20);
			grave.AddComponent<MeshFilter>();
			WithRenderer(grave);
			if (i == 4) grave.tag = "receive shadows";
		}
		GameObject chapel = Make("Chapel", null, 0, 0, 0);
		chapel.AddComponent<Shadows>();
		WithRenderer(Make("Chapel wall", chapel.transform, 0, 0, 0));
		GameObject path = Make("Path", chapel.transform, 0, 0, 20);
		WithRenderer(path);
		path.tag = "receive shadows";

		// The blob starts five units below the ground.
		GameObject blob = Make("Blob shadow", null, 0, -5, 0);
		WithRenderer(blob);
		blob.AddComponent<fixedRotation>();
		GameObject feet = Make("Feet");
		Parent keep = feet.AddComponent<Parent>();
		keep.myParent = avatar.transform;
		// Feet follow her, 0.01 below her position.
		keep.yOffset = -0.01f;
		addShadow shadow = Make("Shadow maker").AddComponent<addShadow>();
		// The report looks for a "Blob shadow(Clone)" under Feet.
		shadow.shadow = blob;
		shadow.shadowParentT = feet.transform;
		Make("Look").AddComponent<Look>();

		// the camera that renders into a screen-sized texture, drawn over the left of the screen
		GameObject render = Make("Render camera", null, 0, 1.8f, 36);
		render.AddComponent<Camera>().enabled = false;
		render.AddComponent<FullScreenRenderTexture>().totStyle = style;
		FullScreenMainCam drawn = render.AddComponent<FullScreenMainCam>();
		drawn.totStyle = style;
		// Reset sets the screen size before the scene is built, so in the player this texture is
		// 768 by 1024.
		drawn.fullScreenTexture = new RenderTexture(Screen.width, Screen.height, 24);
	}
}
