/*
 * Drives the menu, game, pause and result panels through UIPlayTween, in response to its buttons
 * and to TwoCarEvent events. The button handlers and the game-end handler share the
 * isCanPressButton gate, which WaitAndEnableButton closes for 0.8 s after each accepted action.
 * Pause is a toggle: the first press pauses at once, and the next runs a 3-2-1 countdown before
 * unpausing. At game end it fills in the score labels and, on a new high score, pulses the high
 * score label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TwoCar_UI : MonoBehaviour
{
    /// <summary>
    /// True from the start of the resume countdown until 1 s after unpausing; OnPause ignores
    /// presses meanwhile, so a second countdown cannot start.
    /// </summary>
    bool isResumingGame;

    public UIPlayTween menu_enter;
    public UIPlayTween menu_exit;
    public UIPlayTween pause_enter;
    public UIPlayTween pause_exit;
    public UIPlayTween game_enter;
    public UIPlayTween game_exit;
    public UIPlayTween result_enter;
    public UIPlayTween result_exit;

    [Header("UI Objects")]
    public UILabel pause_Count;
    public GameObject pauseObj_1;
    public GameObject pauseObj_2;
    public UILabel game_score;
    public UILabel result_score;
    public UILabel result_highscore;

    [Header("Buttons")]
    public UIEventTrigger btnStart;
    public UIEventTrigger btnRestart;
    public UIEventTrigger btnPauseSmall;
    public UIEventTrigger btnPauseBig;

    /// <summary>
    /// Kept so that the next game end can stop the looping high score pulse.
    /// </summary>
    Tween TweenNewHiScore;

    public bool isCanPressButton = true;

    // Start is called before the first frame update
    void Start()
    {
        isCanPressButton = true;

        isResumingGame = false;

        btnStart.onClick.Add(new EventDelegate(this.OnStart));
        btnRestart.onClick.Add(new EventDelegate(this.OnRestart));
        btnPauseSmall.onClick.Add(new EventDelegate(this.OnPause));
        btnPauseBig.onClick.Add(new EventDelegate(this.OnPause));

        StartCoroutine(WaitAndShowmenu());
    }

    IEnumerator WaitAndShowmenu()
    {
        yield return new WaitForSeconds(0.3f);
        menu_enter.Play(true);
        TwoCarEvent.PlayMusic(BGM_STATE.BGM_Menu);
    }

    /// <summary>
    /// Every caller checks the flag first, and this coroutine clears it before its first yield, so
    /// only one runs at a time.
    /// </summary>
    IEnumerator WaitAndEnableButton()
    {
        isCanPressButton = false;
        yield return new WaitForSeconds(0.8f);        
        isCanPressButton = true;
    }

    void OnStart()
    {
        if (!isCanPressButton) { return; }
        StartCoroutine(WaitAndEnableButton());

        TwoCarEvent.PlaySfx(SFX_STATE.SFX_Button);
        TwoCarEvent.PlayMusic(BGM_STATE.BGM_Gameplay);
        TwoCarEvent.OnGame_Start();
    }

    void OnRestart()
    {
        if (!isCanPressButton) { return; }
        StartCoroutine(WaitAndEnableButton());

        TwoCarEvent.PlaySfx(SFX_STATE.SFX_Button);
        TwoCarEvent.PlayMusic(BGM_STATE.BGM_Menu);
        TwoCarEvent.OnGame_Reset();

    }

    void OnPause()
    {
        if (!isCanPressButton || isResumingGame) { return; }
        StartCoroutine(WaitAndEnableButton());

        if (!TwoCar_GameController.Instance.isGamePaused)
        {
            TwoCarEvent.PlaySfx(SFX_STATE.SFX_Button);

            pauseObj_1.SetActive(true);
            pauseObj_2.SetActive(true);
            pause_Count.gameObject.SetActive(false);

            TwoCar_GameController.Instance.TogglePause();
            TwoCarEvent.OnGame_Pause();
            pause_enter.Play(true);
        }
        else
        {
            // Resuming is not immediate; the controller is unpaused only after the countdown.
            StartCoroutine(ResumingGame());
        }
    }

    IEnumerator ResumingGame()
    {
        int countDown = 3;
        float delayTIme = 0.6f;
        isResumingGame = true;

        pauseObj_1.SetActive(false);
        pauseObj_2.SetActive(false);
        pause_Count.text = countDown.ToString();
        pause_Count.gameObject.SetActive(true);

        TwoCarEvent.PlaySfx(SFX_STATE.SFX_Count);

        yield return new WaitForSeconds(delayTIme);

        // Trace: the label shows 3 with a count sound, then 2 and then 1 after 0.6 s each, then a
        // fourth sound plays and the game unpauses at 1.8 s.
        while (countDown > 1)
        {
            TwoCarEvent.PlaySfx(SFX_STATE.SFX_Count);
            countDown--;
            pause_Count.text = countDown.ToString();
            yield return new WaitForSeconds(delayTIme);
        }

        TwoCarEvent.PlaySfx(SFX_STATE.SFX_Count);

        TwoCar_GameController.Instance.TogglePause();
        // The same event is raised on pause and on resume.
        TwoCarEvent.OnGame_Pause();
        pause_exit.Play(true);

        yield return new WaitForSeconds(1f);

        isResumingGame = false;
    }

    // Event Functions
    void OnEnable()
    {
        TwoCarEvent.OnGame_StartE += TwoCarEvent_OnGame_StartE;
        TwoCarEvent.OnGame_EndE += TwoCarEvent_OnGame_EndE;
        TwoCarEvent.OnGame_ResetE += TwoCarEvent_OnGame_ResetE;
        TwoCarEvent.OnUI_ScoreE += TwoCarEvent_OnUI_ScoreE;
    }

    void OnDisable()
    {
        TwoCarEvent.OnGame_StartE -= TwoCarEvent_OnGame_StartE;
        TwoCarEvent.OnGame_EndE -= TwoCarEvent_OnGame_EndE;
        TwoCarEvent.OnGame_ResetE -= TwoCarEvent_OnGame_ResetE;
        TwoCarEvent.OnUI_ScoreE -= TwoCarEvent_OnUI_ScoreE;
    }

    void TwoCarEvent_OnGame_StartE()
    {
        menu_exit.Play(true);
        game_enter.Play(true);
    }

    void TwoCarEvent_OnGame_EndE()
    {
        // An end event that arrives within 0.8 s of an accepted button press or a previous end is
        // dropped, with only a log line.
        if (!isCanPressButton) { Debug.Log("Dont Spam"); return; }
        StartCoroutine(WaitAndEnableButton());

        TwoCarEvent.PlayMusic(BGM_STATE.BGM_Result);
        int newScore = TwoCar_GameController.Instance.currentScore;
        game_score.text = newScore.ToString();
        result_score.text = newScore.ToString();

        result_highscore.text = TwoCar_GameController.Instance.GetHighScore.ToString();

        game_exit.Play(true);
        result_enter.Play(true);

        // Stop any earlier pulse and restore scale 1, so pulses do not stack and the label is not
        // left enlarged.
        if (TweenNewHiScore != null && TweenNewHiScore.IsActive())
        {
            TweenNewHiScore.Kill();
            result_highscore.transform.localScale = Vector3.one;
        }

        if (TwoCar_GameController.Instance.isNewHiScore)
        {
            // Grows to scale 2 over 1 s and back again, looping without end, until this class
            // kills it at the next game end.
            TweenNewHiScore = result_highscore.transform.DOScale(2f, 1f).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);         
        }

    }

    void TwoCarEvent_OnGame_ResetE()
    {
        result_exit.Play(true);
        menu_enter.Play(true);
    }

    /// <summary>
    /// The live score goes to both labels, so the result panel already holds it.
    /// </summary>
    void TwoCarEvent_OnUI_ScoreE(int value)
    {
        game_score.text = value.ToString();
        result_score.text = value.ToString();
    }

}
