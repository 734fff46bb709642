/*
 * Shows an end-of-game statistics panel using the immediate-mode GUI. Start reads the shared Stats
 * counters once, builds a label column and a matching number column, and places them with a
 * background around the screen's horizontal center. FadeIn and FadeOut tween alpha between 0 and 1
 * over fadeTime through iTween, which calls UpdateAlpha at each step. OnGUI tints everything with
 * that alpha; alpha starts at 0, so the panel stays invisible until FadeIn runs.
 */
using UnityEngine;

public class EndStatistics : MonoBehaviour {
	public Texture2D background;
	public float fadeTime;
	public GUIStyle statisticsText;
	public GUIStyle statisticsNumbers;

	private string text;
	private string numbers;
	private Rect textPos;
	private Rect numbersPos;
	private Rect backgroundPos;
	private float alpha;
	private float accuracy;

	/* ========================================================================================================== */
	void Start () {
		CalculateAccuracy();
		text = "electrons fired:\n\n\nprotons fired:\n\n\nsecondary fired:\n\n\ntarget hit:\n\n\naccuracy:\n\n\natoms merged:\n\n\nspecial molecules created:\n\n\nlevels cleared:";
		// Both strings use three line breaks per row, so each number sits beside its label.
		numbers = Stats.electronsFired + "\n\n\n" + Stats.protonsFired + "\n\n\n" + Stats.secondaryFired + "\n\n\n" + Stats.targetHit + "\n\n\n" + accuracy + "%\n\n\n" + Stats.atomsMerged + "\n\n\n" + Stats.specialMolecules + "\n\n\n" + Stats.levelsCleared;
		// Layout and values are fixed in Start, so later Stats changes or screen resizes are not
		// shown.
		textPos = new Rect(Screen.width / 2 - 260, 100, 350, 500);
		numbersPos = new Rect(Screen.width / 2 + 100, 100, 160, 500);
		backgroundPos = new Rect(Screen.width / 2 - 300, 50, 600, 400);
	}

	/* ========================================================================================================== */
	public void FadeIn() {
		// iTween calls UpdateAlpha by name each update; FadeOut differs only in direction.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", fadeTime, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
	} public void FadeOut() {
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", fadeTime, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
	}

	/* ========================================================================================================== */
	void UpdateAlpha (float i) {
		alpha = i;
	}

	/* ========================================================================================================== */
	void OnGUI() {
		// GUI.color tints all later GUI drawing in this pass, so the texture and both labels fade
		// together.
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.DrawTexture(backgroundPos, background);
		GUI.Label(textPos, text, statisticsText);
		GUI.Label(numbersPos, numbers, statisticsNumbers);
	}

	/* ========================================================================================================== */
	void CalculateAccuracy() {
		// Skipped when nothing was fired, which avoids division by zero and leaves accuracy at 0.
		// The float cast keeps the division fractional. For example, 30 hits from 40 shots gives
		// 75.
		if (Stats.electronsFired != 0 || Stats.protonsFired != 0 || Stats.secondaryFired != 0) {
			accuracy = Stats.targetHit / ((float) Stats.electronsFired + Stats.protonsFired + Stats.secondaryFired) * 100;
			accuracy = Mathf.Round(accuracy);
		}
	}
}
