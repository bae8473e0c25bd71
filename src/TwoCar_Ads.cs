/*
 * Counts game resets and, from the third reset on, shows a Unity Ads ad whenever one is ready. A
 * finished or skipped ad sets the count back to zero. A failed ad leaves the count unchanged, so
 * the next reset tries again.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class TwoCar_Ads : MonoBehaviour 
{
	public int gameCount;

    void OnEnable()
    {
		TwoCarEvent.OnGame_ResetE += TwoCarEvent_OnGame_ResetE;
    }

    void OnDisable()
    {
		TwoCarEvent.OnGame_ResetE -= TwoCarEvent_OnGame_ResetE;
    }

	void TwoCarEvent_OnGame_ResetE ()
	{
		gameCount++;

		if(gameCount >= 3)
		{
			ShowAds();
		}
	}



	public void ShowAds()
    {
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleResult  };
            Advertisement.Show(string.Empty, options);
        }
	}


	void HandleResult(ShowResult result)
	{

		switch(result)
		{
		case ShowResult.Finished:
			
			gameCount = 0;

			break;

        case ShowResult.Skipped:

			gameCount = 0;

			break;

        case ShowResult.Failed:


            break;
		}
	}
		
}
