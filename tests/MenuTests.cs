/*
 * xUnit checks of the title menu and scene extras, each starting from a fresh boot by Harness and
 * steering the program through text commands: run advances simulated time, and point or click act
 * on a named object. Assertions read positions, colours, drawn GUI labels and the engine's printed
 * lines. Since time is simulated, tests wait fixed spans, mostly 6.5 s, for the intro and menu
 * slide to end, then step in 0.05 s frames to catch single changes.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Harness, System.IDisposable
{
	/// <summary>
	/// Runs after every test and puts back two statics that tests here change: the player name goes
	/// back to "Guest" and the quality level to 3.
	/// </summary>
	public void Dispose()
	{
		KongregateScript.currPName = "Guest";
		QualitySettings.SetQualityLevel(3);
	}

	static float X(string name) { return GameObject.Find(name).transform.position.x; }
	static MenuElement3D El(string name) { return Find<MenuElement3D>(name); }
	static string Text(string name) { return GameObject.Find(name).GetComponentInChildren<TextMesh>().text; }
	static float Fade() { return GameObject.Find("iTween Camera Fade").GetComponent<GUITexture>().color.a; }
	static void Near(Vector3 want, Vector3 got) { Assert.True((want - got).magnitude < 0.05f, want + " vs " + got); }
	/// <summary>
	/// Gives the angle in degrees between two rotations. The w of a⁻¹·b is the cosine of half the
	/// turn; Abs treats q and -q alike, and Min keeps rounding from pushing Acos past 1. For
	/// example, a 20° turn gives w = cos 10° ≈ 0.985, hence 2 × 10 = 20.
	/// </summary>
	static float Turned(Quaternion a, Quaternion b) { return 2 * Mathf.Acos(Mathf.Min(1, Mathf.Abs((Quaternion.Inverse(a) * b).w))) * Mathf.Rad2Deg; }

	void Clicks(string name, int n)
	{
		for (int i = 0; i < n; i++) Do("click " + name, "run 0.05");
	}

	[Fact]
	public void IntroFadesInAlongPathThenMainMenuSlidesInAndGoesLive()
	{
		Screen.showCursor = false;
		Do("run 0.5");
		Assert.True(Screen.showCursor);
		Assert.InRange(Fade(), 0.5f, 0.99f);
		float closest = 9;
		// The camera is sampled every 0.05 s for 3.6 s to find its closest approach to (3, 1,
		// -16), a point it passes rather than stops at.
		for (int i = 0; i < 72; i++)
		{
			Do("run 0.05");
			closest = Mathf.Min(closest, (GameObject.Find("Camera").transform.position - new Vector3(3, 1, -16)).magnitude);
		}
		Assert.True(closest < 0.3f);
		Near(new Vector3(0, 0, -10), GameObject.Find("Camera").transform.position);
		Assert.Null(GameObject.Find("iTween Camera Fade"));
		// At 4.1 s the menu is still sliding in. Two more seconds bring it to x = 0 and make it
		// live, which is why other tests wait 6.5 s.
		Assert.InRange(X("MainMenu"), 20f, 24f);
		Assert.False(El("Play").live);
		Do("run 2");
		Assert.Equal(0f, X("MainMenu"), 2);
		Assert.True(El("Play").live);
		Assert.Equal(MenuHelper.State.Normal, El("Play").state);
	}

	[Fact]
	public void PointingAtLiveElementTurnsItAndLabelToHoverColoursAndBack()
	{
		MenuManager mm = Find<MenuManager>("MenuRoot");
		Renderer button = Find<Renderer>("Options"), label = button.transform.GetChild(0).renderer;
		Do("point Options", "run 1");
		Assert.Equal(mm.buttonColors.disabled, button.material.color);
		// A bare point aims at nothing. Once the menu is live, the same hover colours both the
		// button and its label (child 0), and pointing away restores them.
		Do("point", "run 6", "point Options", "run 0.05");
		Assert.Equal(mm.buttonColors.hover, button.material.color);
		Assert.Equal(mm.labelColors.hover, label.material.color);
		Do("point", "run 0.05");
		Assert.Equal(mm.buttonColors.normal, button.material.color);
		Assert.Equal(mm.labelColors.normal, label.material.color);
		Assert.Same(mm.font, label.GetComponent<TextMesh>().font);
		Assert.Equal(48, label.GetComponent<TextMesh>().fontSize);
		Assert.Same(mm.fontMaterial, label.sharedMaterial);
	}

	[Fact]
	public void CreditsPageParksOnHoverSlidesInGoesLiveOnArrivalAndBackReturns()
	{
		Do("run 6.5", "point Credits", "run 0.05");
		Assert.Equal(12f, X("CreditsMenu"));
		// Half a second after the click both pages are midway, moving left together. The credit
		// entries go live only when the page reaches 0.
		Do("click Credits", "run 0.5");
		Assert.InRange(X("CreditsMenu"), 5f, 7f);
		Assert.InRange(X("MainMenu"), -7f, -5f);
		Assert.False(El("Valsano").live);
		Do("run 0.6");
		Assert.Equal(0f, X("CreditsMenu"));
		Assert.True(El("Valsano").live);
		Assert.Equal(MenuHelper.State.Normal, El("Valsano").state);
		Do("run 1", "click CreditsBack", "run 2.1");
		Assert.Equal(-24f, X("CreditsMenu"));
		Assert.Equal(-24f, X("LeftOuterPos"));
		Assert.Equal(0f, X("MainMenu"));
		Assert.True(El("Play").live);
	}

	[Fact]
	public void OptionsStepAndWrapValuesAndBackAppliesThemAndReturns()
	{
		QualitySettings.SetQualityLevel(3);
		Do("run 6.5", "click Options", "run 2.1", "point Resolution", "run 0.05");
		// Resolution starts at 1280x720. One click gives 1366x768, and two more pass 1920x1080 and
		// wrap to 800x600. Pointing elsewhere shows the option's name instead of its value.
		Assert.Equal("1280x720", Text("Resolution"));
		Clicks("Resolution", 1);
		Assert.Equal("1366x768", Text("Resolution"));
		Clicks("Resolution", 2);
		Assert.Equal("800x600", Text("Resolution"));
		Do("point Quality", "run 0.05");
		Assert.Equal("Resolution", Text("Resolution"));
		Assert.Equal("3", Text("Quality"));
		Clicks("Quality", 3);
		Assert.Equal("0", Text("Quality"));
		Do("point", "run 0.05");
		Assert.Equal("Quality", Text("Quality"));
		// The printed lines show Back applying both choices, with quality 0 reported as Fastest.
		Do("click OptionsBack", "run 2.1");
		Assert.Contains("[engine] resolution set to 800x600 windowed", printed);
		Assert.Contains("[engine] quality set to Fastest", printed);
		Assert.Equal(0f, X("MainMenu"));
		Assert.True(El("Play").live);
	}

	[Fact]
	public void HighscoresWindowListsStoredScoresBestFirstAndBackSlidesMenuIn()
	{
		// The window draws nothing at 1 s and only the three headings by 2.1 s, since the table
		// starts empty.
		Do("run 6.5", "click Highscores", "run 1");
		Assert.Empty(Drawn("Label"));
		Do("run 1.1");
		Assert.Equal(new[] { "Top 10 Scores", "Name", "Score" }, Drawn("Label"));
		Do("press Back", "run 0.05");
		Assert.Empty(Drawn("Label"));
		Assert.InRange(X("MainMenu"), 22f, 24f);
		Do("run 2.1");
		Assert.Equal(0f, X("MainMenu"));
		ScoreManager.LocalTryInsertIntoTopX(new ScoreManager.HighScoreEntry(500, "amy"));
		ScoreManager.LocalTryInsertIntoTopX(new ScoreManager.HighScoreEntry(900, "bob"));
		Do("click Highscores", "run 2.1");
		Assert.Equal(new[] { "Top 10 Scores", "Name", "Score", "bob", "900", "amy", "500" }, Drawn("Label"));
	}

	[Fact]
	public void HoveringACreditShowsItsNameAndLeavingClearsIt()
	{
		Do("run 6.5", "click Credits", "run 1.1", "point Valsano", "run 0.05");
		Assert.Equal(new[] { "Valsano" }, Drawn("Label"));
		Do("point Dorneza", "run 0.05");
		Assert.Equal(new[] { "Dorneza" }, Drawn("Label"));
		Do("point", "run 0.05");
		Assert.Empty(Drawn("Label"));
	}

	[Theory, InlineData("Play", 1), InlineData("Tutorial", 2)]
	public void LevelButtonFadesToBlackSlidesMenuOutAndLoadsItsLevel(string button, int level)
	{
		// At 1 s the screen is fading to black and the menu is leaving, with the level not yet
		// loaded; by 2.1 s it is loaded.
		Do("run 6.5", "click " + button, "run 1");
		Assert.InRange(Fade(), 0.5f, 0.95f);
		Assert.InRange(X("MainMenu"), -14f, -10f);
		Assert.False(El("Play").live);
		Assert.DoesNotContain("[engine] level " + level + " loaded", printed);
		Do("run 1.1");
		Assert.Contains("[engine] level " + level + " loaded", printed);
		Assert.Equal(level, Engine.LoadedLevel);
	}

	[Fact]
	public void PageAnswerNamesThePlayerForTheHighscoreAtGameEnd()
	{
		Do("run 0.05");
		Assert.Contains("[page] eval if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KongregateObject', 'OnKongregateAPILoaded');};", printed);
		Engine.LoadLevel(1);
		Assert.NotNull(GameObject.Find("KongregateObject"));
		Assert.Equal("Guest", KongregateScript.currPName);
		// The page answers id|name|token, and the name comes from the second field.
		Do("run 0.05", "send KongregateObject OnKongregateAPILoaded 7|alice|token");
		Assert.Equal("alice", KongregateScript.currPName);
		// 80 atoms end the game; 12.2 s lets the ending run until the score is stored, expected
		// first in the table under alice.
		Stats.atomCount = 80;
		Do("run 12.2");
		Assert.Equal("alice", ScoreManager.LocalGetTopX()[0].pName);
	}

	[Fact]
	public void SceneObjectsSpinFaceTheirTargetAndDrawRings()
	{
		// The menu atom turns 0.3 to 3 degrees in its first half second but about 20 after 5 s, so
		// its spin is expected to build up.
		Transform deco = GameObject.Find("MenuAtom").transform;
		Do("run 0.05");
		Quaternion q = deco.rotation;
		Do("run 0.5");
		Assert.InRange(Turned(q, deco.rotation), 0.3f, 3f);
		Do("run 4.5");
		q = deco.rotation;
		Do("run 0.5");
		Assert.InRange(Turned(q, deco.rotation), 19f, 21f);
		Engine.LoadLevel(1);
		Transform core = GameObject.Find("Core").transform, ring = GameObject.Find("Ring").transform;
		Transform halo = GameObject.Find("Halo").transform, cam = GameObject.Find("Camera").transform;
		Do("run 0.05");
		Quaternion c = core.rotation, r = ring.rotation;
		Do("run 1");
		Assert.InRange(Turned(c, core.rotation), 9.5f, 10.5f);
		Assert.InRange(Turned(r, ring.rotation), 14.5f, 15.5f);
		Near((cam.position - halo.position).normalized, halo.forward);
		cam.position = new Vector3(10, 5, -10);
		Do("run 0.05");
		Near((cam.position - halo.position).normalized, halo.forward);
		// The ring's orbit has 65 points making 64 segments of a radius-3 circle. Point 0 is at
		// the top, point 16 is a quarter turn on at (3, 0, 0), and point 64 lands back on point 0.
		Vector3[] orbit = ring.GetComponent<LineRenderer>().positions;
		Assert.Equal(65, orbit.Length);
		Near(new Vector3(0, 3, 0), orbit[0]);
		Near(new Vector3(3, 0, 0), orbit[16]);
		Near(orbit[0], orbit[64]);
		Vector3[] marker = GameObject.Find("Particle1").GetComponent<LineRenderer>().positions;
		Assert.Equal(33, marker.Length);
		Near(new Vector3(0, -0.75f, 0), marker[16]);
	}

	[Fact]
	public void SmoothRandomChangesInSmallStepsAsTimeRuns()
	{
		// Over 60 frames of 0.02 s, each value moves at most 0.1 per frame, while the summed
		// movement shows it does move.
		Vector3 v = SmoothRandom.GetVector3(100);
		float f = SmoothRandom.Get(10000), moved = 0, movedF = 0;
		for (int i = 0; i < 60; i++)
		{
			Do("run 0.02");
			Vector3 w = SmoothRandom.GetVector3(100);
			float g = SmoothRandom.Get(10000);
			Assert.InRange((w - v).magnitude, 0f, 0.1f);
			Assert.InRange(Mathf.Abs(g - f), 0f, 0.1f);
			moved += (w - v).magnitude;
			movedF += Mathf.Abs(g - f);
			v = w;
			f = g;
		}
		Assert.True(moved > 0.05f && movedF > 0.02f, moved + " " + movedF);
	}

	[Fact]
	public void SettingsWrapRoundOrStopAtTheEndsFromInitValues()
	{
		QualitySettings.SetQualityLevel(3);
		Do("run 0.05");
		SettingsManager.Settings s = SettingsManager.GetCachedSettings();
		string[] want = { "1366x768", "1920x1080", "1920x1080", "800x600", "800x600", "1920x1080" };
		int[] steps = { 1, 1, 1, 1, -1, -1 };
		bool[] wrap = { false, false, false, true, false, true };
		// Traced for resolution: 1366x768, then 1920x1080, held there without wrap, wraps to
		// 800x600, held there going down, then wraps to 1920x1080. Quality moves 2 per step over
		// 0..5: 3 to 5, held twice, 5 + 2 wraps to 1, 1 - 2 stops at 0, and 0 - 2 wraps to 4.
		// Because s is read after each call, the cached settings must be updated in place.
		for (int i = 0; i < 6; i++)
		{
			SettingsManager.ChangeResolution(steps[i], wrap[i]);
			SettingsManager.ChangeQuality(steps[i] * 2, wrap[i]);
			Assert.Equal(want[i], s.width + "x" + s.height);
			Assert.Equal(new[] { 5, 5, 5, 1, 0, 4 }[i], s.quality);
		}
	}

	[Fact]
	public void PageAnswerTakesSecondFieldAndAShortAnswerIsReportedAndIgnored()
	{
		Do("run 0.05", "send KongregateObject OnKongregateAPILoaded 3|carol");
		Assert.Equal("carol", KongregateScript.currPName);
		// Extra fields are ignored. A one-field answer makes the engine print an
		// IndexOutOfRangeException, and the name stays dave.
		Do("send KongregateObject OnKongregateAPILoaded 4|dave|t|extra");
		Assert.Equal("dave", KongregateScript.currPName);
		Do("send KongregateObject OnKongregateAPILoaded nobody");
		Assert.Contains(printed, l => l.StartsWith("[engine] IndexOutOfRangeException"));
		Assert.Equal("dave", KongregateScript.currPName);
	}
}
