/*
 * Keeps a local high-score table in PlayerPrefs under keys "top1"/"topName1" and up, with rank 1
 * highest and ranks filled without gaps.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour {
	public struct HighScoreEntry {
		public int score;
		public string pName;

		public HighScoreEntry (int score, string pName) {
			this.score = score;
			this.pName = pName;
		}
	}

	public static int topHowMany = 10;
	
	/// <summary>
	/// Walks from the last rank upward to the first stored score at least as high, then inserts
	/// just below it. Example: 900, 700, 500 plus 600 gives 900, 700, 600, 500. A tie ranks below,
	/// and a score losing to a full table is rejected.
	/// </summary>
	public static bool LocalTryInsertIntoTopX(HighScoreEntry xHighScoreEntry) {
		for (int i = topHowMany; i > 0; i--) {
			if (PlayerPrefs.HasKey ("top" + i)) {
				int tempScore = PlayerPrefs.GetInt ("top" + i);
				if (xHighScoreEntry.score <= tempScore) {
					if (i != topHowMany) {
						ShiftDownFrom (i+1);
						PlayerPrefs.SetInt ("top" + (i+1), xHighScoreEntry.score);
						PlayerPrefs.SetString ("topName" + (i+1), xHighScoreEntry.pName);
						return true;
					}
					else
						return false;
				} else { // xHighScoreEntry.score > tempScore
					if (i == 1) {
						ShiftDownFrom (i);
						PlayerPrefs.SetInt ("top" + i, xHighScoreEntry.score);
						PlayerPrefs.SetString ("topName" + i, xHighScoreEntry.pName);
						return true;
					}
				}
			} else {
				if (i == 1) {
					PlayerPrefs.SetInt ("top" + i, xHighScoreEntry.score);
					PlayerPrefs.SetString ("topName" + i, xHighScoreEntry.pName);
					return true;
				}
			}
		}
		// Reached only when topHowMany is zero or less.
		return false;
	}

	static void ShiftDownFrom(int position) {
		// Copies from the bottom up so no entry is overwritten before it moves; the last rank's
		// entry drops out.
		for (int j = topHowMany - 1; j >= position; j--) {
			if (PlayerPrefs.HasKey ("top" + j)) {
				PlayerPrefs.SetInt ("top" + (j+1), PlayerPrefs.GetInt ("top" + j));
				PlayerPrefs.SetString ("topName" + (j+1), PlayerPrefs.GetString ("topName" + j));
			}
		}
	}

	public static List<HighScoreEntry> LocalGetTopX() {
		List<HighScoreEntry> list = new List<HighScoreEntry> (); 
		for (int i = 1; i <= topHowMany; i++) {
			if (PlayerPrefs.HasKey ("top" + i)) {
				list.Add (new HighScoreEntry (PlayerPrefs.GetInt ("top" + i), PlayerPrefs.GetString ("topName" + i)));
			} else {
				// Ranks are filled contiguously, so the first missing key ends the table.
				break;
			}
		}
		return list;
	}
}
