/*
 * A singleton holding shared game state: the pause flag, the pools, speed, score and level. On
 * game start it resets level and speed, raises LevelUp(0) and starts a coroutine that adds a point
 * each unpaused second, raises the score event and checks for level-ups. Game end clears
 * isGameStarted, so the coroutine exits at its next check. Instance is set in Awake, so other
 * components need that to have run before they use it.
 */
using UnityEngine;
using System.Collections;

public class TwoCar_GameController : MonoBehaviour 
{
	public static TwoCar_GameController Instance;
	public bool isGamePaused;
    public GamePool Pool_EnemyMesh;
    public GamePool Pool_EnemyCar;
	public GamePool Pool_ParticleHit;

    public float defaultMoveSpeed;
    public float moveSpeed;

    public int currentScore;
    public int highScore;
    public bool isGameStarted;
    public bool isNewHiScore;
    public int currentLevel = 0;
    Coroutine scoringRoutine;


	void Awake ()
	{
		Instance = this;
	}

    public void TogglePause()
    {
        // Only the flag flips here. The pause handlers elsewhere set play state to match this
        // flag, so it has to change before OnGame_Pause is raised.
        isGamePaused = !isGamePaused;
    }

	void OnEnable()
	{
		TwoCarEvent.OnGame_StartE += TwoCarEvent_OnGame_StartE;
		TwoCarEvent.OnGame_PauseE += TwoCarEvent_OnGame_PauseE;
		TwoCarEvent.OnGame_EndE += TwoCarEvent_OnGame_EndE;
		TwoCarEvent.OnGame_ResetE += TwoCarEvent_OnGame_ResetE;
	}

	void OnDisable()
	{
		TwoCarEvent.OnGame_StartE -= TwoCarEvent_OnGame_StartE;
		TwoCarEvent.OnGame_PauseE -= TwoCarEvent_OnGame_PauseE;
		TwoCarEvent.OnGame_EndE -= TwoCarEvent_OnGame_EndE;
		TwoCarEvent.OnGame_ResetE -= TwoCarEvent_OnGame_ResetE;
	}

	void TwoCarEvent_OnGame_StartE ()
	{
		isGamePaused = false;
        currentLevel = 0;
        moveSpeed = defaultMoveSpeed;
        // Raising level 0 gives the spawner its 1 second delay and restarts the environment at the
        // default speed.
        TwoCarEvent.OnGame_LevelUp(currentLevel);
		if (scoringRoutine != null)
		{
			StopCoroutine(scoringRoutine);
		}
		scoringRoutine = StartCoroutine(StartScoring());
	}

	void TwoCarEvent_OnGame_PauseE ()
	{
	}

	void TwoCarEvent_OnGame_EndE ()
	{
        isGameStarted = false;
	}

	void TwoCarEvent_OnGame_ResetE ()
	{
	}

	/// <summary>
	/// Reading this has side effects. With a stored 40 and a score of 55, it writes 55, returns 55
	/// and sets isNewHiScore. A second read returns 55 with isNewHiScore false.
	/// </summary>
	public int GetHighScore
	{
		get
		{
            int highscore = 0;
            isNewHiScore = false;
            if (PlayerPrefs.HasKey("HiScore"))
            {
				highscore = PlayerPrefs.GetInt("HiScore");
            }
            else
            {
                highscore = 0;
            }

            if (currentScore > highscore)
            {
                PlayerPrefs.SetInt("HiScore", currentScore);
				highscore = currentScore;
                isNewHiScore = true;
            }
			return highscore;
		}
	}

    IEnumerator StartScoring()
    {
        isGameStarted = true;
        currentScore = 0;
        
        while(isGameStarted)
        {
            if(!isGamePaused)
            {
                currentScore++;
                TwoCarEvent.OnUI_Score(currentScore);
                CheckLevel();
            }
            // The one-second tick continues while paused, but the score only grows while unpaused.
            yield return new WaitForSeconds(1.0f);
        }
    }

    void CheckLevel()
    {
		// Levels stop at 3. Scores of 5, 30 and 77 raise the speed to 22, 25 and 30. Each check
		// needs the previous level, and the score grows by one per call, so at most one level-up
		// happens per call.
		if(currentLevel >= 3)
		{
			return;
		}

		if (currentScore >= 5 && currentLevel == 0)
		{
			currentLevel++;
            moveSpeed = 22;
			TwoCarEvent.OnGame_LevelUp(currentLevel);
		}

		if (currentScore >= 30 && currentLevel == 1)
        {
			currentLevel++;
			moveSpeed = 25;
            TwoCarEvent.OnGame_LevelUp(currentLevel);
        }

		if (currentScore >= 77 && currentLevel == 2)
        {
			currentLevel++;
			moveSpeed = 30;
            TwoCarEvent.OnGame_LevelUp(currentLevel);
        }
    }




}
