using System.IO;
using UnityEngine;
using Xunit;

public class RulesTests
{
	public RulesTests()
	{
		System.Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
	}

	static void Insert(int score, string name)
	{
		ScoreManager.LocalTryInsertIntoTopX(new ScoreManager.HighScoreEntry(score, name));
	}

	[Fact]
	public void ScoreTableKeepsBestFirstTiesBelowOlderAndRefusesBelowFullTable()
	{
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
}
