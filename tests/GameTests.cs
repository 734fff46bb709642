/*
 * Plays the game scene with scripted input and simulated time, then checks the world and the
 * global counters. Each test loads level 1 and advances the clock with "run" steps or single
 * Engine.Frame calls. Input comes from key, button, mouse, hold and press commands. The checks
 * read static state on Stats, Aim and Countdown, the recorded GUI draws and the printed log. The
 * helpers find atoms by tag, objects by name and draws by their text.
 */
using UnityEngine;
using Xunit;

public class GameTests : Harness
{
	/// <summary>
	/// Returns the Atom component of every object tagged "atom", in the order
	/// FindGameObjectsWithTag gives them, so Atoms()[0] is simply whichever comes first.
	/// </summary>
	static Atom[] Atoms()
	{
		return System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("atom"), g => g.GetComponent<Atom>());
	}

	static Transform T(string name) { return GameObject.Find(name).transform; }

	/// <summary>
	/// Returns the first recorded draw whose text matches exactly, or null when nothing matches,
	/// which is how the tests check that a label has gone.
	/// </summary>
	static GUI.Draw Draw(string text) { return GUI.Drawn.Find(d => d.text == text); }

	/// <summary>
	/// Counts engine objects by exact name, used to see how many burst effects were spawned.
	/// </summary>
	static int Count(string name)
	{
		int n = 0;
		foreach (GameObject go in Engine.Objects) if (go.name == name) n++;
		return n;
	}

	// Puts the atom in front of the gun, fires, and takes the atom back to where it was.
	void Shoot(string gun, Atom a, string button)
	{
		Transform g = T(gun);
		Vector3 back = a.transform.position;
		a.transform.position = g.position + g.forward * 3;
		// A run of 0.2 seconds gives the shot time to cross the three units to the atom, and
		// putting the atom back afterwards keeps it out of later shots.
		Do("button " + button, "run 0.2");
		a.transform.position = back;
	}

	[Fact]
	public void LevelStartSpawnsFortyAtomsFadesInSwingsHudAndStartsAimThenCountdown()
	{
		Engine.LoadLevel(1);
		Do("run 0.02");
		Atom[] a = Atoms();
		Assert.Equal(40, a.Length);
		Assert.Equal(40, Stats.atomCount);
		// Half the atoms can go negative, so exactly 20 have a chargeMinimum below zero.
		Assert.Equal(20, System.Array.FindAll(a, x => x.chargeMinimum < 0).Length);
		for (int i = 0; i < a.Length; i++)
		{
			// Every atom sits on a shell about 8 units from the origin, and no two are within one
			// unit of each other.
			Assert.InRange(a[i].transform.position.magnitude, 7.9f, 8.1f);
			for (int j = i + 1; j < a.Length; j++)
				Assert.True(Vector3.Distance(a[i].transform.position, a[j].transform.position) > 0.99f);
		}
		Assert.True(Find<GUITexture>("iTween Camera Fade").color.a > 0.9f);
		// At 2.92 seconds the fade object is gone but aiming is still off, and 0.2 seconds later
		// it is on.
		Do("run 2.9");
		Assert.Null(GameObject.Find("iTween Camera Fade"));
		Assert.False(Aim.canAim);
		Do("run 0.2");
		Assert.True(Aim.canAim);
		Assert.False(Countdown.canCount);
		foreach (string s in new[] { "03:00", "1", "1000" })
			Assert.Equal(1f, Draw(s).alpha);
		Assert.Equal(0f, Draw("03:00").angle);
		Assert.Equal(360f, Draw("1000").angle);
		// Two more seconds start the countdown, so the clock moves from 03:00 to 02:59.
		Do("run 2");
		Assert.True(Countdown.canCount);
		Assert.NotNull(Draw("02:59"));
	}

	[Fact]
	public void SpawnerAddsAnAtomEveryTimerUnlessTheSpawnPointIsTakenAndSpeedsUpNextLevel()
	{
		Engine.LoadLevel(1);
		// The level 1 spawn timer is about 16 seconds: there is no new atom at 15.92 and there is
		// one at 16.12.
		Do("run 15.9");
		Assert.Equal(40, Atoms().Length);
		Do("run 0.2");
		Assert.Equal(41, Atoms().Length);
		// Runs to just before the second spawn and then keeps an atom on the spawn point for 180
		// frames, which blocks that spawn.
		Do("run 15.8");
		Transform sp = T("SpawnPoint"), held = Atoms()[0].transform;
		for (int f = 0; f < 180; f++)
		{
			held.position = sp.position;
			Engine.Frame();
		}
		Assert.Equal(41, Atoms().Length);
		// Destroyed while inside, as when it merges there: no exit is told.
		held.position = sp.position;
		Object.Destroy(held.gameObject);
		// Destroying the atom while it is inside must still free the spawn point, so the next tick
		// spawns and atomCount reaches 42.
		Do("run 0.2");
		Assert.Equal(42, Stats.atomCount);
		// A timeLimit of zero ends the level, and level 2 starts with a 14-second spawn timer.
		Countdown.timeLimit = 0;
		Do("run 0.1");
		Assert.Equal(2, Stats.level);
		Assert.Equal(14f, Find<InGameSpawn>("SpawnPoint").timer);
		Do("run 14.2");
		Assert.Equal(42, Atoms().Length);
	}

	[Fact]
	public void MouseEasesCrosshairWithinLimitGunsFollowAndSpaceSwingsSecondaryGun()
	{
		Engine.LoadLevel(1);
		// After aiming is enabled, the target center eases toward the 960 limit: after 0.05
		// seconds it is between 650 and 900, and after two more seconds it has settled at 960.
		Do("run 3.1", "mouse 10000 0", "run 0.05");
		Assert.InRange(Aim.targetCenter.x, 650f, 900f);
		Do("run 2");
		Assert.InRange(Aim.targetCenter.x, 959f, 961f);
		Assert.InRange(Draw("Crosshair").rect.x, 927f, 929f);
		Transform gun = T("RightGun"), holder = T("SecondaryGunHolder");
		// The gun must point at the world point 20 units deep under screen point (960, 360).
		Vector3 aimed = Find<Camera>("Camera").ScreenToWorldPoint(new Vector3(960, 360, 20)) - gun.position;
		Assert.True(Vector3.Dot(gun.forward, aimed.normalized) > 0.9999f);
		// Space swings the holder so its forward lies along local z within 1.2 seconds. A second
		// press swings it back within 2.2 seconds to a tilt where forward.y is about -0.866, that
		// is about 60 degrees down.
		Do("key space", "run 1.2");
		Assert.True(Aim.secondaryActive);
		Assert.True((holder.localRotation * Vector3.forward).z > 0.999f);
		Do("key space", "run 2.2");
		Assert.True(Aim.primaryActive && !Aim.secondaryActive);
		Assert.InRange((holder.localRotation * Vector3.forward).y, -0.87f, -0.86f);
	}

	[Fact]
	public void GunsChargeThenProtonRaisesElectronLowersWithinRangeAndCoreEndsShot()
	{
		Engine.LoadLevel(1);
		Do("run 0.05");
		Assert.True(Find<Light>("BeamLight").intensity < 0.1f);
		Do("run 3.1");
		Assert.True(Find<Light>("BeamLight").intensity > 0.4f);
		Atom[] all = Atoms();
		// Picks an atom that can still rise, a different one that can still fall, and a third that
		// is already at its maximum.
		Atom up = System.Array.Find(all, x => x.charge < x.chargeMaximum), down = System.Array.Find(all, x => x.charge > x.chargeMinimum && x != up);
		Atom full = System.Array.Find(all, x => x.charge == x.chargeMaximum && x != up && x != down);
		float u = up.charge, d = down.charge;
		Shoot("RightGun", up, "Fire1");
		Shoot("LeftGun", down, "Fire2");
		Assert.Equal(u + 1, up.charge);
		Assert.Equal(d - 1, down.charge);
		Assert.Equal(980f, Stats.score);
		Assert.Equal(1, Stats.protonsFired);
		Assert.Equal(1, Stats.electronsFired);
		Assert.Equal(2, Stats.targetHit);
		// The three-second wait lets the gun charge again, and a shot at a full atom counts as a
		// hit but leaves its charge unchanged.
		Do("run 3");
		Shoot("RightGun", full, "Fire1");
		Assert.Equal(full.chargeMaximum, full.charge);
		Assert.Equal(3, Stats.targetHit);
		// With the Ring collider removed, a proton moved to the origin is destroyed without
		// counting as a hit.
		Object.Destroy(Find<SphereCollider>("Ring"));
		Do("run 3", "button Fire1", "run 0.02");
		T("proton").position = Vector3.zero;
		Do("run 0.05");
		Assert.Null(GameObject.Find("proton"));
		Assert.Equal(3, Stats.targetHit);
		Assert.Equal(3, Stats.protonsFired);
	}

	[Fact]
	public void OppositeAtomsPullPassChargeAndMergeForScoreAndSleepingTriggerHidesAtom()
	{
		Engine.LoadLevel(1);
		Do("run 3.1");
		Atom[] all = Atoms();
		Atom n = null, p = null;
		// Finds a pair where n can take two more units and p's charge is the negative of n's after
		// one rise, for example n at 1 and p at -2.
		foreach (Atom a in all)
			foreach (Atom b in all)
				if (a.chargeMinimum < 0 && a.charge < a.chargeMaximum - 1 && b.charge == -(a.charge + 1) && b.charge > b.chargeMinimum)
				{
					n = a;
					p = b;
				}
		Transform g = T("RightGun");
		n.transform.position = g.position + g.forward * 3;
		p.transform.position = n.transform.position + g.right * 4;
		n.transform.rotation = p.transform.rotation = g.rotation;
		// The expected score is the current score minus 10, plus 100 times the charge magnitude n
		// had in its last frame before merging.
		float c = n.charge, score = Stats.score - 10;
		Do("button Fire1", "run 1.2");
		// The hit takes n from c to c+1, and passing one unit while the two pull together leaves n
		// at c+2 and p at its negative.
		Assert.Equal(c + 2, n.charge);
		Assert.Equal(-n.charge, p.charge);
		Assert.True(Vector3.Distance(n.transform.position, p.transform.position) < 3.5f);
		// Steps frames until n is destroyed, keeping its charge from the frame before the merge.
		for (int f = 0; f < 300 && n != null; f++)
		{
			c = n.charge;
			Engine.Frame();
		}
		Assert.True(n == null && p == null);
		Assert.Equal(score + 100 * Mathf.Abs(c), Stats.score);
		Assert.Equal(38, Stats.atomCount);
		Assert.Equal(2, Count("AtomBurst"));
		Atom s = Atoms()[0];
		// An atom placed in the SleepingTrigger hides its core renderer and every line renderer.
		s.transform.position = T("SleepingTrigger").position;
		Do("run 0.05");
		Assert.False(s.transform.Find("AtomCore").GetComponent<Renderer>().enabled);
		Assert.DoesNotContain(s.GetComponentsInChildren<LineRenderer>(), r => r.enabled);
	}

	[Fact]
	public void SecondaryGunMarksUpToThreeAtomsAndFire2DestroysANeutralMolecule()
	{
		Engine.LoadLevel(1);
		Stats.extraPower = 150;
		Do("run 3.1", "key space", "run 1.2");
		Atom[] a = Atoms(), m = null;
		// Keeps the last triple of atoms whose charges add to zero.
		for (int i = 0; i < a.Length; i++)
			for (int j = i + 1; j < a.Length; j++)
				for (int k = j + 1; k < a.Length; k++)
					if (a[i].charge + a[j].charge + a[k].charge == 0)
						m = new[] { a[i], a[j], a[k] };
		// The molecule is worth the sum of the absolute charges times 100, so charges 2, -1 and -1
		// give 400.
		float worth = (Mathf.Abs(m[0].charge) + Mathf.Abs(m[1].charge) + Mathf.Abs(m[2].charge)) * 50 * 2, score = Stats.score;
		// A shot still flying after a forfeit hits an atom: it is not part of the next molecule.
		Atom stray = System.Array.Find(a, x => System.Array.IndexOf(m, x) < 0);
		Vector3 back = stray.transform.position;
		// Fires, forfeits with Fire2 while the shot is still flying, and moves the stray atom into
		// that shot. Power is then refilled before the molecule is marked.
		Do("button Fire1", "run 0.05", "button Fire2", "run 0.02");
		stray.transform.position = T("secondary").position;
		Do("run 0.05");
		stray.transform.position = back;
		Stats.extraPower = 150;
		foreach (Atom x in m)
			Shoot("SecondaryGun", x, "Fire1");
		Do("button Fire1", "run 0.2");
		// Four secondary shots and hits: the stray one plus the three marks.
		Assert.Equal(4, Stats.secondaryFired);
		Assert.Equal(4, Stats.targetHit);
		Do("button Fire2", "run 0.05");
		Assert.True(m[0] == null && m[1] == null && m[2] == null);
		Assert.Equal(score + worth, Stats.score);
		// The level started with 40 atoms and the molecule removes three, and each removed atom
		// bursts once, as a NegativeBurst or a PositiveBurst by sign.
		Assert.Equal(37, Stats.atomCount);
		Assert.Equal(1, Stats.specialMolecules);
		Assert.Equal(0f, Stats.extraPower);
		Assert.Equal(3, Count("NegativeBurst") + Count("PositiveBurst"));
	}

	[Fact]
	public void HudShowsTimeLevelGrowsBarsCountsScoreAndPopsUpGain()
	{
		Engine.LoadLevel(1);
		Do("run 3");
		Countdown.timeLimit = 125;
		Stats.level = 3;
		Stats.atomCount += 20;
		Stats.score += 500;
		Stats.extraPower = 150;
		Do("run 0.3");
		// 125 seconds shows as 02:05. The gain pops up as "500" and rises while fading, and the
		// total label shows neither the old nor the new score yet.
		Assert.NotNull(Draw("02:05"));
		Assert.NotNull(Draw("3"));
		Assert.Null(Draw("1000") ?? Draw("1500"));
		float y = Draw("500").rect.y;
		Assert.InRange(Draw("AtomBar_High").rect.width, 48f, 60f);
		Do("run 0.6");
		Assert.True(Draw("500").rect.y < y);
		Assert.InRange(Draw("500").alpha, 0.1f, 0.9f);
		Do("run 2.4");
		Assert.NotNull(Draw("1500"));
		Assert.Null(Draw("500"));
		// After about 3.3 seconds the bars reach their widths for 60 atoms and 150 power.
		Assert.Equal(66.5f, Draw("AtomBar_High").rect.width, 1);
		Assert.Equal(86f, Draw("PowerBar_Full").rect.width, 1);
	}

	[Fact]
	public void ClearedLevelScoresAndRefillsAndOverloadShowsStatisticsSavesScoreAndLoadsMenu()
	{
		Engine.LoadLevel(1);
		Do("run 3");
		foreach (Atom a in Atoms())
			Object.Destroy(a.gameObject);
		// Clearing every atom adds 2000 to the score and starts a fade, and level 2 then loads
		// with 20 atoms.
		Stats.atomCount = 0;
		Do("run 0.1");
		Assert.Equal(2000f, Stats.score);
		Assert.True(Find<GUITexture>("iTween Camera Fade").color.a > 0f);
		Do("run 2");
		Assert.Equal(2, Stats.level);
		Assert.Equal(20, Atoms().Length);
		// A count of 80 overloads the level and shows the statistics panel at full opacity.
		Stats.atomCount = 80;
		Do("run 1.1");
		Assert.Equal(1f, Draw("StatisticsBackground").alpha, 2);
		Assert.NotNull(Draw("0\n\n\n0\n\n\n0\n\n\n0\n\n\n0%\n\n\n0\n\n\n0\n\n\n1"));
		// The panel fades out, the score is saved as top1, and the submission is logged before the
		// menu level loads again.
		Do("run 9.5");
		Assert.InRange(Draw("StatisticsBackground").alpha, 0.05f, 0.95f);
		Do("run 1.6");
		Assert.Equal(2000, PlayerPrefs.GetInt("top1"));
		int sent = printed.IndexOf("[page] kongregate.stats.submit(Score, 2000)");
		Assert.True(sent > printed.LastIndexOf("[engine] level 0 loaded"));
		Do("run 5");
		Assert.True(printed.LastIndexOf("[engine] level 0 loaded") > sent);
	}

	[Fact]
	public void EscapePausesWithMenuResumeGoesOnAndQuitFadesToMainMenu()
	{
		Engine.LoadLevel(1);
		Do("run 4.5", "key escape", "run 0.1");
		// Pausing sets timeScale to zero, so a second of run leaves timeLimit unchanged.
		float left = Countdown.timeLimit;
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0.35f, Find<GUITexture>("PauseMenu").color.a);
		Assert.True(Screen.showCursor && !Screen.lockCursor && !Aim.canAim);
		Assert.Equal(new[] { "Resume", "Play Tutorial", "Quit to MainMenu" }, Drawn("Button").ToArray());
		Do("run 1");
		Assert.Equal(left, Countdown.timeLimit);
		Do("press Resume", "run 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, Find<GUITexture>("PauseMenu").color.a);
		Assert.True(!Screen.showCursor && Aim.canAim && Countdown.timeLimit < left);
		Assert.Empty(Drawn("Button"));
		// Quit fades the pause texture over more than 2.5 seconds before level 0 loads.
		Do("key escape", "run 0.1", "press Quit to MainMenu", "run 2.5");
		Assert.InRange(Find<GUITexture>("PauseMenu").color.a, 0.4f, 0.99f);
		Assert.Equal(1, Engine.LoadedLevel);
		Do("run 2.7");
		Assert.Equal(0, Engine.LoadedLevel);
		Assert.Contains("[engine] level 0 loaded", printed);
	}

	[Fact]
	public void HeldMovementKeysTurnCenterAndPushStars()
	{
		Engine.LoadLevel(1);
		Do("hold w", "run 1", "release w");
		// Holding w for one second turns Center 30 degrees about x.
		Assert.InRange(T("Center").eulerAngles.x, 29.5f, 30.5f);
		Vector3 f = T("Center").forward;
		Do("hold left", "run 1", "release left");
		// Holding left turns it 30 degrees sideways, so the old forward has an x of -sin 30, which
		// is -0.5, in the new frame. It also leaves the stars moving at about (-2, 2).
		Assert.InRange(T("Center").InverseTransformDirection(f).x, -0.51f, -0.49f);
		Vector3 v = Find<Rigidbody>("Stars").velocity;
		Assert.InRange(v.y, 1.95f, 2.05f);
		Assert.InRange(v.x, -2.05f, -1.95f);
		f = T("Center").forward;
		Do("run 1");
		// Once the keys are released, Center stops turning.
		Assert.Equal(f, T("Center").forward);
	}
}
