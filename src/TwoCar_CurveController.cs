/*
 * Bends the curved world by tweening a Y bend value and copying it into the global controller on
 * each update. TurnTo kills any running turn and animates from the current bend over animTime. At
 * level 2 a coroutine alternates random turns with straight stretches. Game start and end stop it
 * through isAutoTurning, and reset straightens the road.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;
using DG.Tweening;
using System.Collections;

public class TwoCar_CurveController : MonoBehaviour 
{
	public CurvedWorld_GlobalController _GlobalController;
	Tween tweenTurning;

    public float targetTurn;
	public float animTime;
	public Ease  mEase;


	void Update ()
	{
		//For debugging
		if(Input.GetKey(KeyCode.Alpha1))
		{
			TurnTo(RandomTurn);
		}
		if(Input.GetKey(KeyCode.Alpha2))
		{
			TurnTo(0);
		}
	}
		

    void OnEnable()
    {
		TwoCarEvent.OnGame_StartE += OnGameStart;
		TwoCarEvent.OnGame_ResetE += OnReset;
		TwoCarEvent.OnGame_EndE += OnGameEnd;
		TwoCarEvent.OnGame_LevelUpE += TwoCarEvent_OnGame_LevelUpE;
    }

    void OnDisable()
    {	
		TwoCarEvent.OnGame_StartE -= OnGameStart;
		TwoCarEvent.OnGame_ResetE -= OnReset;
		TwoCarEvent.OnGame_EndE -= OnGameEnd;
		TwoCarEvent.OnGame_LevelUpE -= TwoCarEvent_OnGame_LevelUpE;
    }

	public float turnIterationRate = 0.1f;

    void OnGameStart()
    {
		isAutoTurning = false;
		isLeft = false;
    }

    void OnReset()
    {
		TurnTo(0);
    }


    void OnGameEnd()
    {
		isAutoTurning = false;
    }


	bool isAutoTurning = false;
	float minTurningRate = 0;
	float maxTurningRate = 0;
	bool isLeft = false;
	Coroutine autoTurningRoutine;

    void TwoCarEvent_OnGame_LevelUpE(int value)
    {
		if(value == 2)
        {
			isAutoTurning = true;
			minTurningRate = 5;
			maxTurningRate = 15;
			if (autoTurningRoutine != null)
			{
				StopCoroutine(autoTurningRoutine);
			}
            autoTurningRoutine = StartCoroutine(AutoTurning());
		}
    }

    IEnumerator AutoTurning()
    {
        // The flag is checked only here, so after game end the current turn, its straightening and
        // both waits still finish.
        while(isAutoTurning)
        {
            TurnTo(RandomTurn);
			float waitTime = Random.Range(minTurningRate, maxTurningRate);
			yield return new WaitForSeconds(waitTime);
			TurnTo(0);
			// After a turn of 5 to 15 seconds, the road stays straight for a full maxTurningRate,
			// 15 seconds, before the next turn.
			yield return new WaitForSeconds(maxTurningRate);
        }
    }

	float RandomTurn
	{
		get
		{
			// The size is between 0.5 and 2.5 and the sign alternates on every call. Game start
			// clears isLeft, so the first turn after it is negative.
			float turn = Random.Range(0.5f,2.5f);
			isLeft = !isLeft;
            if (isLeft)
            {
				turn = -turn;
            }

			return turn;
		}
	}


    void TurnTo( float target)
    {
		if (tweenTurning != null && tweenTurning.IsActive())
		{
			tweenTurning.Kill();
		}


		// The tween starts from the current targetTurn, so an interrupted turn continues smoothly
		// from where it stopped.
		tweenTurning = DOTween.To(x =>
			{
				targetTurn = x;
				

            }, targetTurn, target, animTime)
			.SetEase(mEase).OnUpdate(UpdateCurve);

    }


	void UpdateCurve()
    {
		_GlobalController._V_CW_Y_Bend_Size_GLOBAL = targetTurn;
    }

}
