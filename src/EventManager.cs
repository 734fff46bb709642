using UnityEngine;
using System.Collections;

/// <summary>
/// Drives level flow from Update through the static Stats and Countdown values; a transition
/// coroutine runs while switchHelper is false.
/// </summary>
public class EventManager : MonoBehaviour
{
	public int levelCount = 7;
	public float timeLimitSeconds = 180f;
    
    public int mainMenuLevelIndex;
    public float aimStartTime;
    public float countdownStart;
    
    private LevelStart levelStart;
    private InGameSpawn inGameSpawn;
    private StartUp startUp;
    private Countdown countdown;
    private LeftHUD leftHUD;
    private RightHUD rightHUD;
    private Aim aim;
    
    private bool switchHelper;
    
    void Awake()
    {
        //find objects
        levelStart = GameObject.Find("SpawnPoint").GetComponent<LevelStart>();
        inGameSpawn = GameObject.Find("SpawnPoint").GetComponent<InGameSpawn>();
        startUp = GameObject.Find("StartUp").GetComponent<StartUp>();
        leftHUD = GameObject.Find("HUD_L").GetComponent<LeftHUD>();
        rightHUD = GameObject.Find("HUD_R").GetComponent<RightHUD>();
        aim = GameObject.Find("Camera").GetComponent<Aim>();
        
        //set time
        Countdown.timeLimit = timeLimitSeconds;
        // The int copy truncates, so 180f gives 180 seconds.
        Countdown.secondsLeft = (int)timeLimitSeconds;
        
        switchHelper = true;
        // The cursor is hidden and locked for the whole game.
        Screen.showCursor = false;
	    Screen.lockCursor = true;
    }
    
	void Start()
	{
        //Set the Level
        Stats.level = 1;
        // The first level starts with 40 atoms, a cleared level with 20, and a penalty level with
        // 30.
        levelStart.RandomAtomSpawn( 40 );
        
        //StartStuff
        StartCoroutine( StartAim() );
        StartCoroutine( StartCount() );
        startUp.StartFadeIn();
        startUp.GUIFadeIn();
        leftHUD.InRotate();
        rightHUD.InRotate();
        //Spawn Atoms
        inGameSpawn.timer = 16;
        inGameSpawn.StartSpawnIteration();
	}
	
	/// <summary>
	/// Branch order sets priority: overload failure wins over a clear or timeout in the same frame.
	/// </summary>
	void Update()
	{
		// to many atoms on screeen END
		if( Stats.atomCount == 80f && switchHelper )
        {
            StartCoroutine( Fail() );
        }
        // after last level
        else if( Stats.atomCount == 0 && Stats.level == levelCount && switchHelper )
        {
            StartCoroutine( Win() );
        }
        //time == 0 / in the end
        else if( Countdown.secondsLeft == 0 && Stats.level == levelCount && switchHelper )
        {
            StartCoroutine( Fail() );
        }
        //Next Level
        else if( Stats.atomCount == 0 && Stats.level != levelCount && switchHelper )
        {
            StartCoroutine( LevelCleared() );
        }
        //Next Level but < 10 atoms
        else if( Countdown.secondsLeft == 0 && Stats.atomCount < 10 && Stats.level != levelCount && switchHelper )
        {
            StartCoroutine( NextLevelPenalty() );
		}
        //Time out
        else if( Countdown.secondsLeft == 0 && Stats.level != levelCount && switchHelper )
        {
			NextLevel();
		}
    }

	/// <summary>
	/// The level changes on the spot: atoms stay on screen and there is no fade or pause.
	/// </summary>
	void NextLevel()
    {
        //take off countdown while changing level
        inGameSpawn.StopSpawnIteration();
        //InCreaseSTATS
        Stats.level ++;
        //timelimit
        Countdown.timeLimit = timeLimitSeconds;
        Countdown.secondsLeft = (int)timeLimitSeconds;
        // harder spawn
        inGameSpawn.timer -= 2;
        //restart
        inGameSpawn.StartSpawnIteration();
    }

    //same as NextLevel() but with extended pause and _one_less_star_
    IEnumerator NextLevelPenalty()
    {
        //to stop double effects at end
        switchHelper = false;
        //take off countdown while changing level
        inGameSpawn.StopSpawnIteration();
        //transition
        leftHUD.OutRotate();
        rightHUD.OutRotate();
        startUp.ChangeAnimations();
        //stopp aim & countdown
        Aim.canAim = false;
        aim.OutCenter();
        Countdown.canCount = false;
        // Atoms are destroyed and the level count raised only after the fade, while the screen is
        // hidden.
        yield return new WaitForSeconds( startUp.fadeTime );
        //destroy old atoms
        GameObject[] allAtoms = GameObject.FindGameObjectsWithTag( "atom" );
        foreach( GameObject atom in allAtoms )
        {
            Destroy( atom );
        }
        Stats.atomCount -= allAtoms.Length;
        //construct new level
        //InCreaseSTATS
        Stats.level ++;
        levelStart.RandomAtomSpawn( 30 );
        //timelimit
        Countdown.timeLimit = timeLimitSeconds;
        Countdown.secondsLeft = (int)timeLimitSeconds;
        // harder spawn
        inGameSpawn.timer -= 2;
        //restart
        StartCoroutine( StartAim() );
        StartCoroutine( StartCount() );
        leftHUD.InRotate();
        rightHUD.InRotate();
        inGameSpawn.StartSpawnIteration();
        // Set last so Update cannot start another transition until the new level is fully set up.
        switchHelper = true;
    }

    void BackToMenu()
    {
        Application.LoadLevel( mainMenuLevelIndex );
    }
    
    IEnumerator LevelCleared()
    {
        //to stop double effects at end
        switchHelper = false;
        //score
        Stats.score += 1000;
        Stats.levelsCleared ++;
        //take off countdown while changing level
        inGameSpawn.StopSpawnIteration();
        //transition
        leftHUD.OutRotate();
        rightHUD.OutRotate();
		startUp.ChangeAnimations();
        //stopp aim & countdown
		Aim.canAim = false;
        aim.OutCenter();
        Countdown.canCount = false;
        yield return new WaitForSeconds( startUp.fadeTime );
        //construct new level
        //InCreaseSTATS
        Stats.level ++;
        levelStart.RandomAtomSpawn( 20 );
        //timelimit
        Countdown.timeLimit = timeLimitSeconds;
        Countdown.secondsLeft = (int)timeLimitSeconds;
        //restart
        StartCoroutine( StartAim() );
        StartCoroutine( StartCount() );
        leftHUD.InRotate();
        rightHUD.InRotate();
        inGameSpawn.StartSpawnIteration();
        switchHelper = true;
    }


	IEnumerator Fail()
    {
        //to stop double effects at end
        switchHelper = false;
        
        inGameSpawn.StopSpawnIteration();
        startUp.GUIFadeOut();
        leftHUD.OutRotate();
        rightHUD.OutRotate();
        Aim.canAim = false;
        
        aim.OutCenter();
        Countdown.canCount = false;
        
        EndStatistics endStat= GameObject.Find( "EndStatistics" ).GetComponent< EndStatistics >();
        endStat.enabled = true;
        endStat.FadeIn();
        // The statistics stay up 10 seconds here and 25 seconds after a win.
        yield return new WaitForSeconds( 10f );
        endStat.FadeOut();
        yield return new WaitForSeconds( 2f );

        startUp.EndFadeOut();
        
        // insert new highscore
        ScoreManager.LocalTryInsertIntoTopX( new ScoreManager.HighScoreEntry((int)Stats.score, KongregateScript.currPName) );
		Application.ExternalCall("kongregate.stats.submit", "Score", (int)Stats.score);
        
        //wait and go back to Menu
        yield return new WaitForSeconds( 5 );
        BackToMenu();
	}
	
    
    IEnumerator Win()
    {
        //to stop double effects at end
        switchHelper = false;
        
        inGameSpawn.StopSpawnIteration();
        startUp.GUIFadeOut();
        leftHUD.OutRotate();
        rightHUD.OutRotate();
        Aim.canAim = false;

        aim.OutCenter();
        Countdown.canCount = false;

   		EndStatistics endStat= GameObject.Find( "EndStatistics" ).GetComponent< EndStatistics >();
        endStat.enabled = true;
        endStat.FadeIn();
        yield return new WaitForSeconds( 25f );
        endStat.FadeOut();
        yield return new WaitForSeconds( 2f );
        startUp.EndFadeOut();
        
        // insert new highscore
        ScoreManager.LocalTryInsertIntoTopX( new ScoreManager.HighScoreEntry((int)Stats.score, KongregateScript.currPName) );
        Application.ExternalCall("kongregate.stats.submit", "Score", (int)Stats.score);
        
        //wait and go back to Menu
        yield return new WaitForSeconds( 5f );
        BackToMenu();
    }
    
    //to prevent weird flashing when the random atom hit an atom before the game startet,
    //we start the aiming later
    IEnumerator StartAim()
    {
        yield return new WaitForSeconds( aimStartTime );
        // The aim point is reset before aiming is enabled again.
        Aim.currentPoint = Vector2.zero;
        Aim.canAim = true;
    }
    
    //for the 321 crap in the beginning. The players doesn't get the time
    IEnumerator StartCount()
    {
        yield return new WaitForSeconds( countdownStart );
        Countdown.canCount = true;
    }
}
