/*
 * A static event hub in which each game, UI, music and sound event has a static event and a static
 * raise method. The components shown subscribe in OnEnable and unsubscribe in OnDisable. Handlers
 * run synchronously inside the raise call, so a handler that raises another event nests it; the
 * game start handler raising LevelUp(0) is one case.
 */
using UnityEngine;
using DG.Tweening;

public class TwoCarEvent : MonoBehaviour 
{


    public delegate void BaseEventHandler();
    public static event BaseEventHandler OnGame_StartE;
    public static event BaseEventHandler OnGame_PauseE;
    public static event BaseEventHandler OnGame_EndE;
    public static event BaseEventHandler OnGame_ResetE;
    public delegate void BaseIntEventHandler(int value);
    public static event BaseIntEventHandler OnGame_LevelUpE;
    public static event BaseIntEventHandler OnUI_ScoreE;
    public delegate void BaseBGMEventHandler(BGM_STATE state);
    public static event BaseBGMEventHandler PlayMusicE;
    public delegate void BaseSFXEventHandler(SFX_STATE state);
    public static event BaseSFXEventHandler PlaySfxE;

    /// <summary>
    /// The null check skips the call when nothing is subscribed, which would otherwise throw.
    /// </summary>
    public static void OnGame_Start(){ if(OnGame_StartE != null){ OnGame_StartE(); } }
    public static void OnGame_Pause(){ if(OnGame_PauseE != null){ OnGame_PauseE(); } }
    public static void OnGame_End(){ if(OnGame_EndE != null){ OnGame_EndE(); } }
    public static void OnGame_Reset(){ if(OnGame_ResetE != null){ OnGame_ResetE(); } }
    public static void OnGame_LevelUp(int level){ if(OnGame_LevelUpE != null){ OnGame_LevelUpE(level); } }
    public static void OnUI_Score(int value){ if(OnUI_ScoreE != null){ OnUI_ScoreE(value);}}
    public static void PlayMusic(BGM_STATE value){ if(PlayMusicE != null){ PlayMusicE(value);}}
    public static void PlaySfx(SFX_STATE value){ if(PlaySfxE != null){ PlaySfxE(value);}}
}
