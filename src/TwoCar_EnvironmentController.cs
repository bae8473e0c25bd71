/*
 * Drives the list of environment segments from game events. Start and reset place the segments
 * postOffset apart in list order and set them moving. Game start and every level-up restart each
 * segment's hop from where it stands, so a new moveSpeed takes effect at once. Pause and end are
 * passed through to each segment.
 */
using UnityEngine;
using System.Collections.Generic;

public class TwoCar_EnvironmentController : MonoBehaviour {
	public float postOffset;
	public List<TwoCar_Environment> EnvironmentList;

	void OnEnable () {
		TwoCarEvent.OnGame_StartE += TwoCarEvent_OnGame_StartE;
        TwoCarEvent.OnGame_PauseE += TwoCarEvent_OnGame_PauseE;
		TwoCarEvent.OnGame_EndE += TwoCarEvent_OnGame_EndE;
		TwoCarEvent.OnGame_ResetE += TwoCarEvent_OnGame_ResetE;
		TwoCarEvent.OnGame_LevelUpE += OnLevelUp;
	}

	void OnDisable()
	{

		TwoCarEvent.OnGame_StartE -= TwoCarEvent_OnGame_StartE;
		TwoCarEvent.OnGame_PauseE -= TwoCarEvent_OnGame_PauseE;
		TwoCarEvent.OnGame_EndE -= TwoCarEvent_OnGame_EndE;
		TwoCarEvent.OnGame_ResetE -= TwoCarEvent_OnGame_ResetE;
		TwoCarEvent.OnGame_LevelUpE -= OnLevelUp;
	}

	void Start()
	{
		TwoCarEvent_OnGame_ResetE();
	}

	public Ease mEase;

	void OnLevelUp(int level)
	{
		// The level value is ignored. Restarting only recomputes each hop's duration with the
		// current speed.
		TwoCarEvent_OnGame_StartE();
	}


	void TwoCarEvent_OnGame_StartE ()
	{
		for (int i = 0; i < EnvironmentList.Count; i++)
		{
			EnvironmentList[i].StartMoving();
		}
	}

    void TwoCarEvent_OnGame_PauseE()
    {
        for(int i = 0; i < EnvironmentList.Count; i++)
        {
            EnvironmentList[i].PauseMovement();
        }
    }

	void TwoCarEvent_OnGame_EndE ()
	{
		for (int i = 0; i < EnvironmentList.Count; i++)
		{
			EnvironmentList[i].StopMovement();
		}
	}

	void TwoCarEvent_OnGame_ResetE ()
	{
		for (int i = 0; i < EnvironmentList.Count; i++)
		{
			// List order sets the layout: entry i starts at i * postOffset.
			EnvironmentList[i].InitPostitioning(i, EnvironmentList.Count, postOffset, mEase);
			EnvironmentList[i].StartMoving();
		}
	}
}
