// The three scenes as the Unity scene files would hold them, built in code: 0 menu, 1 game, 2 tutorial.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// AtomPrefab gives Yellow to atoms whose charge range starts below zero and Blue to the rest.
	/// The electron and proton shots use Yellow and Blue.
	/// </summary>
	static readonly Color Blue = new Color(0.6f, 0.73f, 1), Yellow = new Color(1, 0.8f, 0.3f);

	/// <summary>
	/// Builders are passed as delegates, so none of them runs here. The game and the tutorial share
	/// Game and differ only in its flag.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(0, Menu);
		Engine.RegisterScene(1, () => Game(false));
		Engine.RegisterScene(2, () => Game(true));
	}

	static Vector3 V(float x, float y, float z)
	{
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// Parent is set before localPosition, so the position is relative to the parent, or to the
	/// world when parent is null.
	/// </summary>
	static GameObject Make(string name, Vector3 localPos, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPos;
		return go;
	}

	/// <summary>
	/// Reading material gives this renderer a material of its own, so the colour set here does not
	/// reach other renderers.
	/// </summary>
	static Renderer Look(GameObject go, Vector3 size, Color color)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.size = size;
		r.material.color = color;
		return r;
	}

	static Texture2D Tex(string name, int w, int h)
	{
		Texture2D t = new Texture2D(w, h);
		t.name = name;
		return t;
	}

	static GUIStyle Style(int size)
	{
		return new GUIStyle { fontSize = size };
	}

	static MenuManager.StateColors Colors(Color normal, Color hover, Color disabled)
	{
		return new MenuManager.StateColors { normal = normal, hover = hover, disabled = disabled };
	}

	// ---- Level 0: intro and menus ----

	static void Menu()
	{
		GameObject cam = Make("Camera", V(12, 6, -32));
		cam.tag = "MainCamera";
		cam.transform.localEulerAngles = V(10, -25, 0);
		cam.AddComponent<Camera>();
		IntroAnimation intro = cam.AddComponent<IntroAnimation>();
		intro.time = 4;
		intro.fadeTime = 2;
		cam.AddComponent<CamFadeBlack>();
		cam.AddComponent<CursorManager>();
		iTweenPath path = Make("IntroPath", Vector3.zero).AddComponent<iTweenPath>();
		path.pathName = "IntroPath";
		path.nodes = new[] { V(8, 4, -24), V(3, 1, -16), V(0, 0, -10) };

		GameObject root = Make("MenuRoot", Vector3.zero);
		root.tag = "MenuRoot";
		root.AddComponent<ScoreManager>();
		MenuManager mm = root.AddComponent<MenuManager>();
		mm.font = new Font { name = "MenuFont" };
		mm.fontMaterial = new Material { name = "MenuFontMaterial" };
		mm.fontSize3DMenu = 48;
		mm.targetResolution = new Vector2(1280, 720);
		mm.menuChangeTime = 1;
		mm.btnMovSpeed = 1;
		mm.btnMovScale = 0.1f;
		// Each set gives normal, hover and disabled colours, and every disabled colour has alpha
		// 0.5.
		mm.buttonColors = Colors(new Color(0.8f, 0.8f, 0.8f), new Color(1, 0.6f, 0), new Color(0.3f, 0.3f, 0.3f, 0.5f));
		mm.labelColors = Colors(Color.white, new Color(1, 0.9f, 0.2f), new Color(0.5f, 0.5f, 0.5f, 0.5f));
		mm.textFieldColors = Colors(new Color(0.9f, 0.9f, 1), new Color(0.4f, 0.8f, 1), new Color(0.4f, 0.4f, 0.5f, 0.5f));

		// Empty markers that carry only a position, laid on the x axis 12 apart at -24, 0, 12 and
		// 24.
		Make("ActiveMenuPos", V(0, 0, 0));
		Make("NextMenuPos", V(12, 0, 0));
		Make("NullthMenuPos", V(24, 0, 0));
		Make("LeftOuterPos", V(-24, 0, 0));
		Make("KongregateObject", Vector3.zero).AddComponent<KongregateScript>();
		GameObject deco = Make("MenuAtom", V(0, 0, 12));
		Look(deco, V(6, 6, 6), Blue);
		MenuRotation spin = deco.AddComponent<MenuRotation>();
		spin.time = 5;
		spin.speed = 40;

		// All three pages start at the same point, disabled. Buttons are parented to their page,
		// so they move with it.
		Transform main = Page("MainMenu"), options = Page("OptionsMenu"), credits = Page("CreditsMenu");
		// Main menu buttons sit at y 2 down to -2, one unit apart, and at 0.8 units tall each
		// leaves a 0.2 gap. Level indices 1 and 2 are the game and the tutorial as registered in
		// Register.
		Element<LevelLoaderButton>("Play", main, 2, "Play").levelIndex = 1;
		Element<LevelLoaderButton>("Tutorial", main, 1, "Tutorial").levelIndex = 2;
		// Only loaders created before this loop get the fade, here Play and Tutorial. The search
		// also covers the page object itself.
		foreach (LevelLoaderButton b in main.GetComponentsInChildren<LevelLoaderButton>())
			b.fadeDuration = 2;
		Element<MenuChanger>("Options", main, 0, "Options").nextMenu = options;
		Element<MenuChanger>("Credits", main, -1, "Credits").nextMenu = credits;
		HighscoreButton hs = Element<HighscoreButton>("Highscores", main, -2, "Highscores");
		hs.skin = new GUISkin();
		hs.titleFontSize = 28;
		hs.otherLabelFontSize = 18;
		// Against the 1280 by 720 target resolution these rectangles are centred: the box at x
		// (1280 - 600) / 2 = 340 and y (720 - 560) / 2 = 80, the back button at (1280 - 160) / 2 =
		// 560, the title at (1280 - 240) / 2 = 520.
		hs.box = new Rect(340, 80, 600, 560);
		hs.backButton = new Rect(560, 580, 160, 40);
		hs.windowTitle = new Rect(520, 95, 240, 40);
		// The three columns span x 420 to 660, 720 to 860 and 860 to 920, all inside the box's 340
		// to 940. Each has y 0.
		hs.nameLabel = new Rect(420, 0, 240, 30);
		hs.score = new Rect(720, 0, 140, 30);
		hs.dateLabel = new Rect(860, 0, 60, 30);
		hs.entryStartY = 150;
		hs.entryHeight = 30;
		hs.entryTitleEntryVertSpace = 36;
		hs.entryEntryVertSpace = 4;

		Element<ResolutionChangerButton>("Resolution", options, 1, "Resolution");
		Element<QualityChangerButton>("Quality", options, 0, "Quality");
		// Back on the options page uses OptionsBackButton, while Back on the credits page uses a
		// plain MenuChanger.
		Element<OptionsBackButton>("OptionsBack", options, -1, "Back").nextMenu = main;

		// CreditsGUI goes on the page object itself, and x 440 centres its 400 width within 1280.
		credits.gameObject.AddComponent<CreditsGUI>().r = new Rect(440, 480, 400, 120);
		Element<ValsanoCredits>("Valsano", credits, 1, "Valsano");
		Element<DornezaCredits>("Dorneza", credits, 0, "Dorneza");
		Element<MenuChanger>("CreditsBack", credits, -1, "Back").nextMenu = main;
	}

	// A menu page waits at NullthMenuPos, disabled until it slides in.
	static Transform Page(string name)
	{
		GameObject page = Make(name, V(24, 0, 0));
		// This matches the Disabled state that Align gives every element, so a page and its
		// buttons start alike.
		page.AddComponent<SubMenuManager>().initialMenuState = MenuHelper.State.Disabled;
		return page.transform;
	}

	// A button of the page at height y, with a child Label element holding its text.
	static T Element<T>(string name, Transform page, float y, string text) where T : MenuElement3D
	{
		GameObject go = Make(name, V(0, y, 0), page);
		Look(go, V(4, 0.8f, 0.1f), Color.white);
		T e = go.AddComponent<T>();
		// The offset given equals the local position just set, so alignment and transform agree
		// from the start.
		Align(e, page, V(0, y, 0));
		// The label sits 0.1 towards negative z from its button, the side facing the menu camera
		// at z -32. It is aligned to the button, not to the page.
		GameObject label = Make("Label", V(0, 0, -0.1f), go.transform);
		Look(label, V(3.5f, 0.6f, 0.05f), Color.white);
		label.AddComponent<TextMesh>().text = text;
		MenuElement3D l = label.AddComponent<MenuElement3D>();
		l.type = MenuElement3D.ElementType.Label;
		Align(l, go.transform, V(0, 0, -0.1f));
		return e;
	}

	static void Align(MenuElement3D e, Transform to, Vector3 offset)
	{
		e.alignRelativeTo = to;
		e.offset = offset;
		e.horizontalAlignment = MenuElement3D.HorizontalAlignment.Center;
		e.verticalAlignment = MenuElement3D.VerticalAlignment.Middle;
		e.state = MenuHelper.State.Disabled;
	}

	// ---- Prefabs of levels 1 and 2 ----

	static GameObject Prefab(GameObject root)
	{
		// Returns the same root so the call can be used inline, as Effect and ParticlesPrefab do.
		Engine.MakePrefab(root);
		return root;
	}

	static GameObject Effect(string name)
	{
		GameObject fx = Make(name, Vector3.zero);
		fx.AddComponent<ParticleEmitter>().maxEmission = 50;
		return Prefab(fx);
	}

	/// <summary>
	/// Returns the Rigidbody, the type in which the spawners and TutorialManager hold atoms. Every
	/// atom shares the one destroyFX passed in.
	/// </summary>
	static Rigidbody AtomPrefab(string name, int min, int max, GameObject fx)
	{
		GameObject go = Make(name, Vector3.zero);
		go.tag = "atom";
		Rigidbody rb = go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = 0.5f;
		Atom atom = go.AddComponent<Atom>();
		atom.chargeMinimum = min;
		atom.chargeMaximum = max;
		atom.timer = 1;
		atom.destroyFX = fx;
		GameObject core = Make("AtomCore", Vector3.zero, go.transform);
		Look(core, V(0.8f, 0.8f, 0.8f), min < 0 ? Yellow : Blue);
		core.AddComponent<ParticleEmitter>().maxEmission = 10;
		Prefab(go);
		return rb;
	}

	// The charge markers: four rings drawn by Circle.
	static Transform ParticlesPrefab()
	{
		GameObject p = Make("particles", Vector3.zero);
		p.AddComponent<Particles>();
		// Ring i has radius 0.6 + 0.15i and renderer size 1.2 + 0.3i, exactly its diameter: i = 1
		// gives 0.75 and 1.5, and i = 4 gives 1.2 and 2.4.
		for (int i = 1; i <= 4; i++)
		{
			GameObject ring = Make("Particle" + i, Vector3.zero, p.transform);
			ring.AddComponent<LineRenderer>().size = V(1.2f + 0.3f * i, 1.2f + 0.3f * i, 0.05f);
			Circle c = ring.AddComponent<Circle>();
			c.segments = 32;
			c.radius = 0.6f + 0.15f * i;
		}
		return Prefab(p).transform;
	}

	/// <summary>
	/// The trigger radius 0.3 matches the 0.6 render size. The secondary flag picks
	/// SecondaryCollisions, otherwise ParticleCollisions, each with timer 3.
	/// </summary>
	static Rigidbody ShotPrefab(string name, bool secondary, Color color)
	{
		GameObject go = Make(name, Vector3.zero);
		Rigidbody rb = go.AddComponent<Rigidbody>();
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = 0.3f;
		c.isTrigger = true;
		Look(go, V(0.6f, 0.6f, 0.6f), color);
		if (secondary)
			go.AddComponent<SecondaryCollisions>().timer = 3;
		else
			go.AddComponent<ParticleCollisions>().timer = 3;
		Prefab(go);
		return rb;
	}

	// A gun under the camera with the children that ProtonShot / ElectronShot find.
	static GameObject Gun(string name, Transform parent, Vector3 pos)
	{
		GameObject gun = Make(name, pos, parent);
		Look(gun, V(0.5f, 0.5f, 1.5f), Color.gray);
		// ShotPosition lies 0.2 ahead of the three beam children along the gun's local z. The
		// secondary gun further down is built without Gun and has none of these children.
		Make("ShotPosition", V(0, 0, 1), gun.transform);
		Make("BeamStart", V(0, 0, 0.8f), gun.transform).AddComponent<ParticleRenderer>().size = V(0.3f, 0.3f, 2);
		Make("BeamLight", V(0, 0, 0.8f), gun.transform).AddComponent<Light>();
		Make("BeamExtra", V(0, 0, 0.8f), gun.transform).AddComponent<ParticleEmitter>();
		return gun;
	}

	// ---- Levels 1 and 2: the game and the tutorial ----

	static void Game(bool tutorial)
	{
		// Prefabs are built first because the scene objects below hold references to them. The one
		// particles prefab feeds LevelStart, InGameSpawn and TutorialManager.
		Transform particles = ParticlesPrefab();
		GameObject burst = Effect("AtomBurst");
		// Charge ranges are A -8 to -5, B -6 to -3, C -4 to -1, D 1 to 4, E 3 to 6 and F 5 to 8.
		// Neighbouring ranges overlap, and none includes zero.
		Rigidbody[] atoms =
		{
			AtomPrefab("AtomA", -8, -5, burst), AtomPrefab("AtomB", -6, -3, burst), AtomPrefab("AtomC", -4, -1, burst),
			AtomPrefab("AtomD", 1, 4, burst), AtomPrefab("AtomE", 3, 6, burst), AtomPrefab("AtomF", 5, 8, burst)
		};
		// This popup becomes a prefab and is handed to ScoreChange on the camera further down.
		GameObject popup = Make("ScoreChangeGUI", Vector3.zero);
		ScoreChangeGUI pop = popup.AddComponent<ScoreChangeGUI>();
		pop.fadeInTime = 0.3f;
		pop.fadeOutTime = 1;
		pop.moveSpeed = 300;
		pop.textStyle = Style(28);
		Prefab(popup);

		GameObject startUp = Make("StartUp", Vector3.zero);
		startUp.AddComponent<StartUp>().fadeTime = 2;
		startUp.AddComponent<Stats>();
		startUp.AddComponent<Countdown>();
		// Only the name depends on the mode here. The branch at the end adds TutorialManager or
		// EventManager to this same object.
		GameObject manager = Make(tutorial ? "TutorialManager" : "EventManager", Vector3.zero);

		// Center is the parent of the core, the ring and the halo, and in the tutorial of the six
		// position markers, so moving it carries them all.
		Transform center = Make("Center", Vector3.zero).transform;
		center.gameObject.AddComponent<Move>().speed = 30;
		GameObject core = Make("Core", Vector3.zero, center);
		Look(core, V(4, 4, 4), new Color(1, 0.7f, 0.2f));
		core.AddComponent<SphereCollider>().radius = 2;
		core.AddComponent<Rotate>().y = 10;
		GameObject ring = Make("Ring", Vector3.zero, center);
		ring.tag = "ring";
		// Ring size 6 matches both the Circle radius 3 and the collider radius 3.
		ring.AddComponent<LineRenderer>().size = V(6, 6, 0.1f);
		Circle orbit = ring.AddComponent<Circle>();
		orbit.segments = 64;
		orbit.radius = 3;
		ring.AddComponent<RandomRotation>().speed = 15;
		ring.AddComponent<SphereCollider>().radius = 3;
		SphereCollider sleep = Make("SleepingTrigger", V(0, 0, 7)).AddComponent<SphereCollider>();
		sleep.radius = 4;
		sleep.isTrigger = true;

		// AtomSpawn sits at the origin, so SpawnPoint's local (0, 0, -8) is also its world
		// position.
		GameObject spawn = Make("SpawnPoint", V(0, 0, -8), Make("AtomSpawn", Vector3.zero).transform);
		SphereCollider zone = spawn.AddComponent<SphereCollider>();
		zone.radius = 0.5f;
		zone.isTrigger = true;
		LevelStart ls = spawn.AddComponent<LevelStart>();
		InGameSpawn igs = spawn.AddComponent<InGameSpawn>();
		// The chained assignments give LevelStart and InGameSpawn the same six prefabs, in order A
		// to F.
		ls.atomA = igs.atomA = atoms[0];
		ls.atomB = igs.atomB = atoms[1];
		ls.atomC = igs.atomC = atoms[2];
		ls.atomD = igs.atomD = atoms[3];
		ls.atomE = igs.atomE = atoms[4];
		ls.atomF = igs.atomF = atoms[5];
		// Both particle slots of both spawners receive the one prefab.
		ls.particles1 = ls.particles2 = igs.particles1 = igs.particles2 = particles;
		ls.center = igs.center = center;
		// The same 40 is given to the left HUD bar's startingNumber.
		ls.startingNumber = 40;
		igs.timer = 16;

		GameObject cam = Make("Camera", V(0, 0, -20));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject halo = Make("Halo", V(0, 0, -0.5f), center);
		Look(halo, V(6, 6, 0.01f), new Color(1, 0.9f, 0.5f, 0.4f));
		halo.AddComponent<LookAt>().target = cam.transform;

		// Guns are children of the camera, mirrored at x 3 and -3, so they follow it.
		GameObject right = Gun("RightGun", cam.transform, V(3, -2, 2));
		ProtonShot ps = right.AddComponent<ProtonShot>();
		ps.proton = ShotPrefab("proton", false, Blue);
		ps.shotForce = 30;
		ps.loadingTime = 3;
		ps.shotLimit = 10;
		GameObject left = Gun("LeftGun", cam.transform, V(-3, -2, 2));
		ElectronShot es = left.AddComponent<ElectronShot>();
		es.electron = ShotPrefab("electron", false, Yellow);
		es.shotForce = 30;
		es.loadingTime = 3;
		es.shotLimit = 10;
		// The holder is tilted 60 degrees about x, and the secondary gun sits 0.5 along the
		// holder's tilted z.
		GameObject holder = Make("SecondaryGunHolder", V(0, -3, 2), cam.transform);
		holder.transform.localEulerAngles = V(60, 0, 0);
		GameObject sg = Make("SecondaryGun", V(0, 0, 0.5f), holder.transform);
		Look(sg, V(0.6f, 0.6f, 1.5f), Color.gray);
		SecondaryShot ss = sg.AddComponent<SecondaryShot>();
		ss.secondary = ShotPrefab("secondary", true, Color.green);
		ss.shotForce = 30;
		ss.multiplier = 2;
		ss.destroyNeg = Effect("NegativeBurst");
		ss.destroyPos = Effect("PositiveBurst");

		// Aim receives all three guns and the holder, so it relies on the gun objects made above.
		Aim aim = cam.AddComponent<Aim>();
		aim.sensitivity = 1;
		aim.limitRadius = 0.25f;
		aim.speed = 5;
		aim.switchTime = 1;
		aim.rightGun = right;
		aim.leftGun = left;
		aim.secondaryGun = sg;
		aim.secondaryGunHolder = holder;
		Crosshair ch = cam.AddComponent<Crosshair>();
		ch.crosshairTex = Tex("Crosshair", 64, 64);
		ch.size = 64;
		cam.AddComponent<ScoreChange>().scoreChangeGUI = popup;

		// The left and right HUDs share scale, rotation and update times. They differ in texture
		// names, text offsets and bars: three bar textures on the left, two on the right.
		GameObject hudL = Make("HUD_L", Vector3.zero);
		LeftHUD lh = hudL.AddComponent<LeftHUD>();
		lh.displayTexture = Tex("HUD_Left", 384, 192);
		lh.scale = 0.5f;
		lh.textX = 115;
		lh.textY = 55;
		lh.rotationTime = 1.5f;
		lh.rotationDelay = 1;
		lh.valueUpdateTime = 1;
		lh.text = Style(22);
		LeftHUDBar lb = hudL.AddComponent<LeftHUDBar>();
		lb.bar1 = Tex("AtomBar_Low", 8, 10);
		lb.bar2 = Tex("AtomBar_High", 8, 10);
		lb.bar3 = Tex("AtomBar_Critical", 8, 10);
		lb.scaleX = lb.scaleY = 1;
		lb.posX = 90;
		lb.posY = 82;
		lb.valueUpdateSpeed = 20;
		lb.startingNumber = 40;

		GameObject hudR = Make("HUD_R", Vector3.zero);
		RightHUD rh = hudR.AddComponent<RightHUD>();
		rh.displayTexture = Tex("HUD_Right", 384, 192);
		rh.scale = 0.5f;
		rh.textX = 60;
		rh.textY = 30;
		rh.rotationTime = 1.5f;
		rh.rotationDelay = 1;
		rh.valueUpdateTime = 1;
		rh.text = Style(22);
		RightHUDBar rb = hudR.AddComponent<RightHUDBar>();
		rb.bar1 = Tex("PowerBar", 8, 10);
		rb.bar2 = Tex("PowerBar_Full", 8, 10);
		rb.scaleX = rb.scaleY = 1;
		rb.posX = 170;
		rb.posY = 82;
		rb.valueUpdateSpeed = 50;

		// A large dim backdrop 60 units beyond the origin, with a Rigidbody for its Move2
		// component.
		GameObject stars = Make("Stars", V(0, 0, 60));
		Look(stars, V(200, 120, 1), new Color(0.1f, 0.1f, 0.2f));
		stars.AddComponent<Rigidbody>();
		Move2 push = stars.AddComponent<Move2>();
		push.force = 2;
		push.limit = 5;

		GameObject pause = Make("PauseMenu", Vector3.zero);
		// Color.clear has alpha 0, so the overlay starts invisible.
		pause.AddComponent<GUITexture>().color = Color.clear;
		GUISkin skin = new GUISkin();
		if (tutorial)
		{
			TutorialManager tm = manager.AddComponent<TutorialManager>();
			tm.mainMenuLevelIndex = 0;
			// The tutorial atoms are, in order, D, B, A, D, F and E, so atom1 and atom4 are both
			// AtomD.
			tm.atom1 = atoms[3];
			tm.atom2 = atoms[1];
			tm.atom3 = atoms[0];
			tm.atom4 = atoms[3];
			tm.atom5 = atoms[5];
			tm.atom6 = atoms[4];
			Transform[] at = new Transform[6];
			for (int i = 0; i < 6; i++)
			{
				// Angles of 90, 30, -30, -90, -150 and -210 degrees put six points 60 degrees
				// apart on a circle of radius 7 around Center, going clockwise from the top. For
				// example, i = 1 gives about (6.06, 3.5, 0).
				float a = (90 - 60 * i) * Mathf.Deg2Rad;
				at[i] = Make("Position" + (i + 1), V(7 * Mathf.Cos(a), 7 * Mathf.Sin(a), 0), center).transform;
			}
			tm.position1 = at[0];
			tm.position2 = at[1];
			tm.position3 = at[2];
			tm.position4 = at[3];
			tm.position5 = at[4];
			tm.position6 = at[5];
			tm.particles = particles;
			tm.center = center;
			tm.fadeInTime = tm.fadeOutTime = 1;
			tm.textStyle = Style(22);
			PauseMenuTutorial pt = pause.AddComponent<PauseMenuTutorial>();
			pt.em = tm;
			pt.mainMenuLevelIndex = 0;
			// Each pause menu can reach the other mode: the tutorial's goes to level 1, and the
			// game's, below, goes to level 2.
			pt.realGameLevelIndex = 1;
			pt.buttonWidth = 200;
			pt.buttonHeight = 40;
			pt.verticalSpace = 10;
			pt.guiSkin = skin;
		}
		else
		{
			EventManager em = manager.AddComponent<EventManager>();
			em.levelCount = 7;
			em.timeLimitSeconds = 180;
			em.mainMenuLevelIndex = 0;
			em.aimStartTime = 3;
			em.countdownStart = 4;
			GameObject end = Make("EndStatistics", Vector3.zero);
			EndStatistics st = end.AddComponent<EndStatistics>();
			st.background = Tex("StatisticsBackground", 600, 400);
			st.fadeTime = 1;
			st.statisticsText = Style(18);
			st.statisticsNumbers = Style(18);
			st.enabled = false;
			PauseMenuReal pr = pause.AddComponent<PauseMenuReal>();
			pr.mainMenuLevelIndex = 0;
			pr.tutorialLevelIndex = 2;
			pr.buttonWidth = 200;
			pr.buttonHeight = 40;
			pr.verticalSpace = 10;
			pr.guiSkin = skin;
		}
	}
}
