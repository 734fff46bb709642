/*
 * Watches Stats.score and, for each rise, spawns a ScoreChangeGUI popup showing the gain; a drop
 * only resyncs the stored score.
 */
using UnityEngine;

public class ScoreChange : MonoBehaviour {

	public GameObject scoreChangeGUI;
	
	private float score;
	
	void Start ()
	{
		score = Stats.score;
	}
	
	void Update ()
	{
		if(score > Stats.score)
		{
			score = Stats.score;
		}
		if(score < Stats.score)
		{
			float scoreChange = Stats.score - score;
			GameObject twinGUI = Instantiate(scoreChangeGUI) as GameObject;
			twinGUI.GetComponent<ScoreChangeGUI>().ShowScoreChange(scoreChange);
	
			score = Stats.score;
		}
	}
}
