/*
 * Drives the tutorial level (level 2) through the harness as a simulated player, then checks its
 * hint sequence, fades and pause menu. Step advances time and samples state into the shared
 * fields: the mid-screen hint, its fade phases, the HUD alpha and the camera fade. Shoot aims and
 * clicks through Step, and the first test's loop picks targets from the atoms present.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Harness
{
	/// <summary>
	/// Hint texts in order of appearance, plus "done" or "gone" whenever a tracked atom set
	/// vanishes.
	/// </summary>
	readonly List<string> log = new List<string>();
	/// <summary>
	/// Per hint text, its alpha phases without consecutive repeats: "0" hidden, "1" full, "m" in
	/// between, so "m1m0" means fade in, hold, fade out, hide.
	/// </summary>
	readonly Dictionary<string, string> fades = new Dictionary<string, string>();
	readonly Dictionary<string, float> hud = new Dictionary<string, float>();
	/// <summary>
	/// Destroyed Unity objects compare false, so all false means the whole set is gone.
	/// </summary>
	List<GameObject> work = new List<GameObject>();
	/// <summary>
	/// shown and last hold the previous hint alpha and text; since is when the current atoms
	/// appeared.
	/// </summary>
	float shown, fade, since;
	int shots;
	string last;

	void Step(string s)
	{
		Do("run " + s);
		GameObject black = GameObject.Find("iTween Camera Fade");
		if (Engine.LoadedLevel == 2)
			fade = black ? black.GetComponent<GUITexture>().color.a : 0;
		if (work.Count > 0 && work.All(a => !a))
		{
			// A set counts as done only if at least one shot was fired since it appeared.
			log.Add(shots > 0 ? "done" : "gone");
			work.Clear();
		}
		// The hint is the Label at half screen height minus 50; when none is drawn, nothing below
		// updates.
		GUI.Draw h = GUI.Drawn.Find(d => d.kind == "Label" && d.rect.y == Screen.height / 2 - 50);
		if (h == null)
			return;
		string phase = h.alpha == 0 ? "0" : h.alpha == 1 ? "1" : "m";
		// A hint is logged on becoming visible from hidden or on a text change, so a held hint is
		// logged once.
		if (h.alpha > 0 && (shown == 0 || last != h.text))
			log.Add(h.text);
		if (!fades.ContainsKey(h.text) || !fades[h.text].EndsWith(phase))
			fades[h.text] = (fades.ContainsKey(h.text) ? fades[h.text] : "") + phase;
		shown = h.alpha;
		last = h.text;
		hud[h.text] = GUI.Drawn.Find(d => d.text == "HUD_Right").alpha;
	}

	void Shoot(GameObject atom, string button)
	{
		// The scaled world position minus the current aim point gives the mouse offset; Step runs
		// a second before and after the click.
		Vector3 p = atom.transform.position * 31.18f;
		Input.SetMouse(p.x - Aim.currentPoint.x, p.y - Aim.currentPoint.y);
		Step("1");
		Do("button " + button);
		shots++;
		Step("1");
	}

	// Plays as a player who waits 10 s for the hints, then aims at the example atoms with the mouse and clicks the guns.
	[Fact]
	public void TutorialHintsWaitForEachStepAndEndInTheMainMenu()
	{
		Engine.LoadLevel(2);
		// Capped at 2000 half-second steps; ends once the level changes.
		for (int n = 0; n < 2000 && Engine.LoadedLevel == 2; n++)
		{
			Step("0.5");
			List<GameObject> atoms = Engine.Objects.Where(o => o.name == "atom").ToList();
			if (work.Count == 0 && atoms.Count > 0)
			{
				work = atoms;
				since = Time.time;
				shots = 0;
			}
			// Waits until aiming is allowed, no hint shows and the atoms have existed 10 s.
			if (!Aim.canAim || atoms.Count == 0 || shown > 0 || Time.time < since + 10)
				continue;
			Atom[] c = atoms.Select(a => a.GetComponent<Atom>()).ToArray();
			// Two atoms: positive sum uses Fire2, negative Fire1; atom 0 is the target while it
			// still has room toward that limit, e.g. sum 2 with atom 0 above its minimum shoots
			// atom 0.
			float sum = c.Sum(a => a.charge);
			if (c.Length == 1)
				Shoot(atoms[0], c[0].charge > c[0].chargeMinimum && log.Count(l => l == "done") < 3 ? "Fire2" : "Fire1");
			else if (c.Length == 2 && sum != 0)
				Shoot(atoms[(sum > 0 ? c[0].charge > c[0].chargeMinimum : c[0].charge < c[0].chargeMaximum) ? 0 : 1], sum > 0 ? "Fire2" : "Fire1");
			else if (c.Length == 3 && log.Contains("Switch guns with space"))
			{
				// Three atoms: switch guns, Fire1 at each, then Fire2 and switch back.
				Do("key space", "run 2");
				foreach (GameObject a in atoms)
					Shoot(a, "Fire1");
				Do("button Fire2", "key space");
			}
		}
		string[] steps = { "Welcome to Solin|You can move with the WASD keys", "Try loading it to the maximum with electron shots|done|Well done|",
			"Repeat the same procedure and try to memorize the minimum and maximum limits" + string.Concat(Enumerable.Repeat("|done|Well done", 5)),
			"Try making these two merge|done|Well done", "Try again with different atoms|done|The score you get",
			"This means that they start loosing their charges over time|done|Now let's get back to your HUD", "|Good luck" };
		// Joining with "|" makes each expected string match consecutive log entries; "|Good luck"
		// needs an entry before it.
		string all = string.Join("|", log);
		Assert.All(steps, s => Assert.Contains(s, all));
		Assert.Equal(1, Stats.specialMolecules);
		Assert.Equal("m1m0", fades["Welcome to Solin"]);
		Assert.Equal("m1m0", fades["Good luck"]);
		Assert.Equal(0, hud["Welcome to Solin"]);
		Assert.Equal(1, hud["In the top right corner you see your current energy"]);
		Assert.Equal(0, hud["You will find an atom somewhere around the sun"]);
		Assert.Equal(1, fade);
		Assert.Equal("[engine] level 0 loaded", printed.Last(p => p.StartsWith("[engine]")));
	}

	static float Overlay()
	{
		return Find<GUITexture>("PauseMenu").color.a;
	}

	[Fact]
	public void EscapePausesTheTutorialWithResumePlayForRealAndQuit()
	{
		string[] buttons = { "Resume", "Play for Real", "Quit to MainMenu" };
		Engine.LoadLevel(2);
		Do("run 3", "key escape", "run 5");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0.35f, Overlay());
		Assert.True(Screen.showCursor);
		Assert.Equal(buttons, Drawn("Button"));
		Assert.DoesNotContain("Welcome to Solin", Drawn("Label"));
		Do("press Resume", "run 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Overlay());
		Assert.Empty(Drawn("Button"));
		Assert.Contains("Welcome to Solin", Drawn("Label"));
		// After Play for Real the tutorial manager is off and the overlay is darkening; two more
		// seconds reach level 1.
		Do("key escape", "run 0.1", "press Play for Real", "run 4");
		Assert.False(Find<TutorialManager>("TutorialManager").enabled);
		Assert.InRange(Overlay(), 0.5f, 1);
		Do("run 2");
		Assert.Equal("[engine] level 1 loaded", printed.Last(p => p.StartsWith("[engine]")));
		Engine.LoadLevel(2);
		Do("run 1", "key escape", "run 0.1", "press Quit to MainMenu", "run 6");
		Assert.Equal("[engine] level 0 loaded", printed.Last(p => p.StartsWith("[engine]")));
	}
}
