// The host's part of the example: builds in code the objects that the game's three scenes would
// hold (no scene files; art, sounds and particles are blank placeholders) and registers them.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Thirty levels: BuildMap makes Levels + 1 platforms, Cube0 to Cube30, and Levels / 5 = 6
	/// themes and six bus stop materials, so changing this resizes all three.
	/// </summary>
	public const int Levels = 30;

	public static void Register() {
		Host.RegisterScene(0, "Logo", BuildLogo);
		Host.RegisterScene(1, "mapScene", BuildMap);
		Host.RegisterScene(2, "GameScene", BuildGame);
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the new object's local transform, so
	/// localPosition is relative to the parent; without a parent the object stays at the scene
	/// root.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3? localPosition = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (localPosition.HasValue) go.transform.localPosition = localPosition.Value;
		return go;
	}

	/// <summary>
	/// Blank runs right after AddComponent and before the builders below set any field, so what
	/// they assign afterwards replaces the blank assets.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component {
		T c = go.AddComponent<T>();
		Blank(c);
		return c;
	}

	// Blank art for every asset field the scene would have set, and each style named after its field.
	static void Blank(Component c) {
		// Only public instance fields are visited. GUI records fall back to the style's name when
		// a control has neither text nor image, so naming each style after its field lets
		// Player.Screen tell such controls apart.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			object value = f.GetValue(c);
			if (f.FieldType == typeof(GUIStyle) && value is GUIStyle style && string.IsNullOrEmpty(style.name)) style.name = f.Name;
			if (value != null) continue;
			// A field typed as the base Texture also gets a 4x4 Texture2D, named after the field
			// so the screen listing shows that name for a drawn texture.
			if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture)) f.SetValue(c, new Texture2D(4, 4) { name = f.Name });
			else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(Shader.Find("Diffuse")) { name = f.Name });
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
		}
	}

	/// <summary>
	/// Camera.main only returns a camera on an active object tagged MainCamera, so each scene's
	/// camera gets that tag here.
	/// </summary>
	static GameObject MainCamera(Transform parent, bool orthographic) {
		GameObject go = Make("Main Camera", parent);
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = orthographic;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static void BuildLogo() {
		Add<Logo>(MainCamera(null, false));
	}

	// Assets of the map scene, kept out of the scene.
	static GameObject BallPrefab() {
		GameObject ball = Make("Ball");
		Ball script = Add<Ball>(ball);
		GameObject hitCollider = Make("BallCollider", ball.transform);
		// The Ball tag goes on the child collider, not the ball root, because Player.Screen finds
		// enabled colliders by tag and prints their bounds' center.
		hitCollider.tag = "Ball";
		hitCollider.AddComponent<SphereCollider>().radius = 0.5f;
		script.ballObj = Make("ballObj", ball.transform);
		script.ballMesh = Make("ballMesh", script.ballObj.transform);
		script.ballMesh.AddComponent<MeshRenderer>();
		script.shadow = Make("shadow", ball.transform);
		script.shadow.AddComponent<MeshRenderer>();
		script.ballHitParticles = Host.MakePrefab(Make("BallHitParticles"));
		return Host.MakePrefab(ball);
	}

	static GameObject LevelBubblePrefab() {
		GameObject bubble = Make("levelNumberBubble");
		Add<StarCount>(bubble).star = Host.MakePrefab(Make("Star"));
		// The level number and the bubble's collider both sit at local (0, 1, 0), so a bubble's
		// screen point lands on its number.
		Make("LevelNumber", bubble.transform, new Vector3(0, 1, 0)).AddComponent<TextMesh>();
		GameObject hit = Make("BubbleCollider", bubble.transform, new Vector3(0, 1, 0));
		// Player.Screen labels this Bubble-tagged collider with the first TextMesh under its
		// parent, which is LevelNumber.
		hit.tag = "Bubble";
		hit.AddComponent<SphereCollider>().radius = 0.5f;
		GameObject busStop = Make("busStop02", bubble.transform);
		Make("polySurface7", Make("polySurface6", busStop.transform).transform).AddComponent<MeshRenderer>();
		Make("bottom", busStop.transform).AddComponent<MeshRenderer>();
		return Host.MakePrefab(bubble);
	}

	/// <summary>
	/// Prefabs come first because the themes, platforms and message box built below hold references
	/// to them.
	/// </summary>
	static void BuildMap() {
		GameObject ball = BallPrefab();
		GameObject bubble = LevelBubblePrefab();
		GameObject finger = Make("TutorialFinger");
		Add<TutorialFinger>(finger);
		Host.MakePrefab(finger);

		// Outside the map root: these live on while a level plays.
		GlobalVars globalVars = Add<GlobalVars>(Make("GlobalVars"));
		// global:: is needed because the constant Scenes.Levels would otherwise hide the Levels
		// class.
		Add<global::Levels>(Make("Levels"));
		Themes themes = Add<Themes>(Make("Themes"));
		// One theme per five levels, six in all; each has the same single ball prefab and its own
		// blank textures.
		themes.themes = new Theme[Levels / 5];
		for (int i = 0; i < themes.themes.Length; i++) {
			themes.themes[i] = new Theme { name = "Theme" + (i + 1), balls = new[] { ball } };
			themes.themes[i].boardTexture = new Texture2D(4, 4) { name = "boardTexture" };
			themes.themes[i].topBackgroundGUI = new Texture2D(4, 4) { name = "topBackgroundGUI" };
			themes.themes[i].bottomBackgroundGUI = new Texture2D(4, 4) { name = "bottomBackgroundGUI" };
		}
		GameObject sounds = Make("Sounds");
		sounds.AddComponent<AudioSource>();
		Add<Sounds>(sounds);
		Make("SoundMusic").AddComponent<AudioSource>();
		Add<FacebookDriver>(Make("FacebookDriver"));
		Add<FacebookEventListener>(Make("FacebookEventListener"));
		Add<FacebookFriendProgress>(Make("FacebookFriendProgress"));
		Add<DatabaseConnection>(Make("DatabaseConnection"));
		Add<EventTracker>(Make("EventTracker"));
		Add<InAppPurchases>(Make("InAppPurchases"));
		Add<UnityGameObjectReceiver>(Make("UnityGameObjectReceiver"));
		Add<MessageBox>(Make("MessageBox")).tutorialFinger = finger;
		Add<MessageBoxFront>(Make("MessageBoxFront"));
		FadeScene fade = Add<FadeScene>(Make("FadeScene"));
		Add<GlobalController>(Make("GlobalController"));
		ShopMenuScript shop = Add<ShopMenuScript>(Make("ShopMenu"));
		// The shop gets the GlobalVars object as maxLivesVar, and it and the other menus start
		// disabled.
		shop.maxLivesVar = globalVars;
		shop.enabled = false;
		Add<optionsScript>(Make("Options")).enabled = false;
		Add<OffersScript>(Make("Offers")).enabled = false;
		Add<HintRewardScript>(Make("HintReward")).enabled = false;

		// The map root.
		GameObject root = Make("MapRoot");
		fade.mapRootObject = root;
		GameObject dragon = Make("Dragon", root.transform);
		Make("body", dragon.transform).AddComponent<MeshRenderer>();
		Make("shadow", dragon.transform).AddComponent<MeshRenderer>();
		Add<BlinkScript>(dragon);
		// BlinkScript and MapScript sit on the dragon itself, and MapScript gets one bus stop
		// material per theme, busStop1 to busStop6.
		MapScript map = Add<MapScript>(dragon);
		map.busStopMaterials = new Material[Levels / 5];
		for (int i = 0; i < map.busStopMaterials.Length; i++) map.busStopMaterials[i] = new Material(Shader.Find("Diffuse")) { name = "busStop" + (i + 1) };

		GameObject camera = MainCamera(root.transform, false);
		Add<SmoothFollow>(camera).target = dragon.transform;

		GameObject cart = Make("Cart", root.transform);
		Add<RotateWagon>(cart);
		for (int i = 0; i < 4; i++) Add<Rotate>(Make("wheel" + i, cart.transform));
		map.cartWagon = cart;

		// Platforms along a winding track, each with a cloud above that its cube grows into.
		GameObject platforms = Make("platformsArray", root.transform);
		map.platformsArray = platforms;
		GameObject clouds = Make("clouds", root.transform);
		// i runs up to Levels inclusive, giving 31 cubes. Each cube is 3 units further along z and
		// swings on x by 2 sin(0.6 i): Cube0 is at (1, 0, 3) and Cube1 near (2.13, 0, 6).
		for (int i = 0; i <= Levels; i++) {
			Vector3 at = new Vector3(1f + 2f * (float)Math.Sin(i * 0.6f), 0, 3f + 3f * i);
			GameObject cube = Make("Cube" + i, platforms.transform, at);
			// The unit trigger box scales with the cube, so the trigger covers exactly the cube's
			// 0.3 by 0.1 by 0.3 size.
			cube.transform.localScale = new Vector3(0.3f, 0.1f, 0.3f);
			Box(cube, Vector3.one, true);
			RemoveCloudScript remove = Add<RemoveCloudScript>(cube);
			remove.levelNumberBubble = bubble;
			// All cubes share the one bubble prefab, but each gets its own StarsParticles prefab.
			remove.starsParticles = Host.MakePrefab(Make("StarsParticles"));
			// The cloud, tagged Egg, sits 5 units above its cube; platforms and clouds both start
			// at the root's origin, so the same offset holds in world space.
			GameObject cloud = Make("Plane", clouds.transform, at + new Vector3(0, 5, 0));
			cloud.tag = "Egg";
			cloud.AddComponent<MeshRenderer>();
			Box(cloud, new Vector3(1, 0.2f, 1), false);
		}
		// Find relies on the name Cube0 given in the loop, and the dragon then rides 0.09 above
		// the cart.
		cart.transform.position = platforms.transform.Find("Cube0").position;
		dragon.transform.position = cart.transform.position + new Vector3(0, 0.09f, 0);
		Make("busStops", root.transform);
		map.bubbleScript = Add<BubbleClick>(Make("BubbleClick", root.transform));
		map.scrollScript = Add<SideScriptScroll1>(Make("SideScriptScroll1", root.transform));
		GameObject ads = Make("VisualTAPSDKManager", root.transform);
		Add<VisualTAPSDKManager>(ads).mainCamera = camera.GetComponent<Camera>();
		Add<VisualTAPSDKScreenScript>(Make("AdScreen", root.transform));
	}

	static void BuildGame() {
		GameObject root = Make("GameSceneRootObject");
		GameObject camera = MainCamera(root.transform, true);
		// Euler(90, 0, 0) turns the camera's forward from +z to -y, so the orthographic camera
		// looks straight down on the board.
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);

		GameObject boardObject = Make("Board", root.transform);
		Box(boardObject, new Vector3(1, 0.1f, 1), false);
		boardObject.AddComponent<MeshRenderer>();
		Board board = Add<Board>(boardObject);
		board.horizontalTiles = 7;
		board.verticalTiles = 8;
		board.ballContainer = Make("ballContainer", root.transform);
		GameObject comment = Make("CommentText");
		comment.AddComponent<TextMesh>();
		Add<textComment>(comment);
		board.commentTextObject = Host.MakePrefab(comment);
		// Each border is an empty parent whose child holds the Border-tagged trigger and its
		// script; the board keeps the parent's transform.
		board.borderLeft = Border("borderLeft", "BorderLeft", root.transform);
		board.borderRight = Border("borderRight", "BorderRight", root.transform);
		board.borderUp = Border("borderUp", "BorderTop", root.transform);
		board.borderDown = Border("borderDown", "BorderBottom", root.transform);

		Add<Controller>(Make("Controller", root.transform));
		GameObject gui = Make("InGameGUI", root.transform);
		PauseMenuScript pause = Add<PauseMenuScript>(Make("PauseMenuScript", root.transform));
		pause.enabled = false;
		Add<InGameGUI>(gui).pauseScript = pause;
		Make("PlaneDarken", root.transform).AddComponent<MeshRenderer>();
		GameObject background = Make("Background", root.transform);
		background.AddComponent<MeshRenderer>();
		Add<MoveGamePlayBackgroundScript>(background);
	}

	static Transform Border(string name, string triggerName, Transform root) {
		GameObject border = Make(name, root);
		GameObject trigger = Make(triggerName, border.transform);
		trigger.tag = "Border";
		Box(trigger, new Vector3(1, 4, 1), true);
		// global:: picks the Border class, which this method's own name would otherwise hide.
		Add<global::Border>(trigger);
		return border.transform;
	}
}
