/*
 * xUnit checks of the game rules, each starting from a fresh boot: the local top-10 table, level
 * ends by overload or time-out, penalty levels, merge and molecule scoring, extra power, the
 * countdown, shot costs, HUD bars and end statistics. Most tests load level 1 directly, then write
 * static state in Stats or Countdown to reach a case at once rather than playing to it. They read
 * results from those statics, the scene and the drawn GUI.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : Harness
{
	static void Insert(int score, string name)
	{
		ScoreManager.LocalTryInsertIntoTopX(new ScoreManager.HighScoreEntry(score, name));
	}

	[Fact]
	public void ScoreTableKeepsBestFirstTiesBelowOlderAndRefusesBelowFullTable()
	{
		// Equal scores keep arrival order, so the later 500 ranks below the earlier one. Seven
		// fillers of 400 bring the table to ten, after which a 100 is refused and 300 stays last.
		Insert(500, "first");
		Insert(300, "lower");
		Insert(500, "tie");
		var top = ScoreManager.LocalGetTopX();
		Assert.Equal(new[] { "first", "tie", "lower" }, top.ConvertAll(e => e.pName).ToArray());
		for (int i = 0; i < 7; i++) Insert(400, "filler" + i);
		Assert.False(ScoreManager.LocalTryInsertIntoTopX(new ScoreManager.HighScoreEntry(100, "late")));
		top = ScoreManager.LocalGetTopX();
		Assert.Equal(10, top.Count);
		Assert.Equal(300, top[9].score);
	}

	void Level1()
	{
		Engine.LoadLevel(1);
		Do("run 0.1");
	}

	static GameObject[] Atoms()
	{
		return GameObject.FindGameObjectsWithTag("atom");
	}

	/// <summary>
	/// Callers place atoms at x 30 and beyond, so the x &lt; 20 filter keeps later calls from
	/// picking an atom already placed. First throws if no atom of that minimum is left.
	/// </summary>
	static Atom Take(int min, float charge, float x)
	{
		Atom a = Atoms().Select(g => g.GetComponent<Atom>()).First(t => t.chargeMinimum == min && t.transform.position.x < 20);
		a.charge = charge;
		a.transform.position = new Vector3(x, 0, 0);
		return a;
	}

	static bool Ended()
	{
		return Find<EndStatistics>("EndStatistics").enabled;
	}

	static float PanelAlpha()
	{
		return GUI.Drawn.Find(d => d.text == "StatisticsBackground").alpha;
	}

	// Overload and time-out in one frame; level 7 cleared (25 s panel); level 7 timed out (10 s panel).
	[Fact]
	public void OverloadWinsOverTimeOutAndTheLastLevelEndsInWinOrFail()
	{
		Level1();
		// The game ends while the level stays 1, so overload leaves no next level to start.
		Stats.atomCount = 80;
		Countdown.timeLimit = 0;
		Do("run 0.5");
		Assert.True(Ended());
		Assert.Equal(1, Stats.level);
		Level1();
		Stats.level = 7;
		Stats.atomCount = 0;
		// 20 s into the 25 s panel it is still fully shown, while 12 s is past the 10 s panel of a
		// time-out, so that alpha is back to 0.
		Do("run 20");
		Assert.True(Ended());
		Assert.Equal(1, PanelAlpha());
		Level1();
		Stats.level = 7;
		Countdown.timeLimit = 0;
		Do("run 12");
		Assert.True(Ended());
		Assert.Equal(0, PanelAlpha());
		Assert.Equal(7, Stats.level);
	}

	[Fact]
	public void TimeOutUnderTenAtomsGivesOnePenaltyLevelElseTheNextLevelAtOnce()
	{
		Level1();
		GameObject[] first = Atoms();
		// With the full atom set, a time-out reaches level 2 within one 0.02 s frame, resets the
		// countdown to 180 and keeps the old atoms.
		Countdown.timeLimit = 0;
		Do("run 0.02");
		Assert.Equal(2, Stats.level);
		Assert.Equal(180, Countdown.secondsLeft);
		Assert.All(first, a => Assert.True(a));
		Level1();
		first = Atoms();
		// With 5 atoms left, the time-out holds level 1 for a while. By 6 s it starts level 2 with
		// all old atoms gone and 30 fresh ones, without ending the game.
		foreach (GameObject a in first.Skip(5)) Object.Destroy(a);
		Stats.atomCount = 5;
		Countdown.timeLimit = 0;
		Do("run 1");
		Assert.Equal(1, Stats.level);
		Do("run 5");
		Assert.Equal(2, Stats.level);
		Assert.All(first, a => Assert.False(a));
		Assert.Equal(30, Atoms().Length);
		Assert.Equal(30, Stats.atomCount);
		Assert.False(Ended());
	}

	[Fact]
	public void MergeScoresFiftyPerChargeAndGivesExtraPowerOnlyAtTheRangeLimitUpTo150()
	{
		Level1();
		// {negative prefab's minimum, its charge, positive prefab's minimum, its charge, power}; odd cases touch before pairing, the last four start at 145
		int[,] cases = { { -4, -4, 1, 4, 20 }, { -6, -6, 3, 6, 40 }, { -8, -8, 5, 8, 60 }, { -6, -4, 1, 4, 10 }, { -8, -6, 3, 6, 20 }, { -6, -6, 5, 6, 0 }, { -6, -4, 1, 4, 0 }, { -8, -6, 3, 6, 0 }, { -4, -4, 3, 4, 0 } };
		// Each pair sits 0.9 apart at x 30 + 3i, 3 from the next pair. The score gain is 100 times
		// the positive charge, fifty for each unit of the two charges: case 0, -4 and 4, adds 400
		// and 20 power. From case 5, power starts at 145 and must end at exactly 150.
		for (int i = 0; i < 9; i++)
		{
			Stats.extraPower = i < 5 ? 0 : 145;
			float score = Stats.score;
			Atom neg = Take(cases[i, 0], cases[i, 1], 30 + 3 * i), pos = Take(cases[i, 2], cases[i, 3], 30.9f + 3 * i);
			if (i % 2 == 1)
				Do("run 0.05");
			neg.SendMessage("SetTargets");
			Do("run 0.1");
			Assert.False(neg);
			Assert.False(pos);
			Assert.Equal(score + 100 * cases[i, 3], Stats.score);
			Assert.Equal(i < 5 ? cases[i, 4] : 150, Stats.extraPower);
		}
	}

	[Fact]
	public void SpecialMoleculeOfTwoOrThreeAtomsGoesOnlyWhenItsChargesAddUpToZero()
	{
		Level1();
		float[][] cases = { new float[] { 3, -3 }, new float[] { 3, -2 }, new float[] { -8, 3, 5 }, new float[] { -8, 3, 4 } };
		int molecules = 0;
		for (int i = 0; i < 4; i++)
		{
			float[] charges = cases[i];
			bool zero = charges.Sum() == 0;
			// Take maps a charge to a prefab minimum: below -4 to -8, other negatives to -4, under
			// 5 to 1, else 5. A zero-sum molecule removes its atoms and scores 100 per unit of
			// charge, so -8, 3, 5 adds 1600 and lowers the count by 3. The slots are cleared
			// either way.
			Atom[] atoms = charges.Select((c, k) => Take(c < -4 ? -8 : c < 0 ? -4 : c < 5 ? 1 : 5, c, 40 + 3 * k + 10 * i)).ToArray();
			for (int k = 0; k < atoms.Length; k++) SecondaryShot.molecule[k] = atoms[k].gameObject;
			float score = Stats.score, count = Stats.atomCount;
			GameObject.Find("SecondaryGun").SendMessage("Count");
			Do("run 0.02");
			if (zero) molecules++;
			Assert.All(atoms, a => Assert.Equal(!zero, (bool)a));
			Assert.Equal(score + (zero ? charges.Sum(Mathf.Abs) * 100 : 0), Stats.score);
			Assert.Equal(count - (zero ? charges.Length : 0), Stats.atomCount);
			Assert.Equal(molecules, Stats.specialMolecules);
			Assert.All(SecondaryShot.molecule, m => Assert.Null(m));
		}
	}

	// On level 7 the time-out ends the game, so the countdown is not reset to 180 after reaching 0.
	[Fact]
	public void CountdownRoundsUpAndShowsZeroOnASmallOvershoot()
	{
		Level1();
		Do("run 5");
		// 59.2 s left rounds up to 60 and shows as 01:00.
		Countdown.timeLimit = 59.2f;
		Do("run 0.02");
		Assert.Equal(60, Countdown.secondsLeft);
		Assert.Contains("01:00", Drawn("Label"));
		Stats.level = 7;
		// Starting from 0.01 s, 0.1 s of frames leaves the timer just below zero, so it stops
		// after passing 0, and the display shows 00:00.
		Countdown.timeLimit = 0.01f;
		Do("run 0.1");
		Assert.InRange(Countdown.timeLimit, -0.02f, -0.001f);
		Assert.Equal(0, Countdown.secondsLeft);
		Assert.Contains("00:00", Drawn("Label"));
	}

	[Fact]
	public void GunsBelowShotLimitDoNotChargeOrFire()
	{
		Engine.LoadLevel(1);
		// A score of 5 cannot pay for a shot, so neither gun fires. At 15 one proton costs 10, and
		// the 5 left is again too little.
		Stats.score = 5;
		Do("run 5", "button Fire1", "button Fire2", "run 1");
		Assert.Null(GameObject.Find("proton"));
		Assert.Null(GameObject.Find("electron"));
		Assert.Equal(5, Stats.score);
		Assert.Equal(0, Stats.protonsFired + Stats.electronsFired);
		Stats.score = 15;
		Do("run 4", "button Fire1", "run 0.1");
		Assert.Equal(5, Stats.score);
		Assert.Equal(1, Stats.protonsFired);
		Do("run 4", "button Fire1", "run 0.1");
		Assert.Equal(5, Stats.score);
		Assert.Equal(1, Stats.protonsFired);
	}

	[Fact]
	public void PowerBarIsFullOnlyAtExactly150()
	{
		Level1();
		Stats.extraPower = 149.5f;
		Do("run 4");
		Assert.Contains("PowerBar", Drawn("Texture"));
		Assert.DoesNotContain("PowerBar_Full", Drawn("Texture"));
		Stats.extraPower = 150;
		Do("run 0.1");
		Assert.Contains("PowerBar_Full", Drawn("Texture"));
	}

	[Fact]
	public void AtomBarTurnsHighAt70AndCriticalAt90PercentOf80()
	{
		Level1();
		// The scale is 80 atoms: 56 (70%) is the first High count and 72 (90%) the first Critical
		// one.
		float[] counts = { 55, 56, 71, 72 };
		string[] bars = { "AtomBar_Low", "AtomBar_High", "AtomBar_High", "AtomBar_Critical" };
		for (int i = 0; i < 4; i++)
		{
			Stats.atomCount = counts[i];
			Do("run 0.02");
			Assert.Contains(bars[i], Drawn("Texture"));
		}
	}

	[Fact]
	public void EndStatisticsShowAccuracyOfHitsPerShotAndZeroWithoutShots()
	{
		Level1();
		// 30 hits over 10 + 20 + 10 = 40 shots give 75%. With no shots counted after the reload, 5
		// hits show 0%.
		Stats.electronsFired = 10;
		Stats.protonsFired = 20;
		Stats.secondaryFired = 10;
		Stats.targetHit = 30;
		Stats.atomCount = 80;
		Do("run 0.5");
		Assert.Contains(Drawn("Label"), l => l.Contains("\n75%\n"));
		Level1();
		Stats.targetHit = 5;
		Stats.atomCount = 80;
		Do("run 0.5");
		Assert.Contains(Drawn("Label"), l => l.Contains("\n0%\n"));
	}
}
