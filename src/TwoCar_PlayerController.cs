/*
 * Switches each of two cars between its own pair of lanes while the game is not paused. Button
 * presses or the A and D keys call MoveLeftCar and MoveRightCar, which play the turn sound, flip
 * the car's lane flag, tween the car to the matching CarPosts position over moveLaneTime and tilt
 * it toward the new lane; OnMoveLaneCompleted then straightens it. The start, pause and end
 * handlers are empty.
 */
using UnityEngine;
using DG.Tweening;

public class TwoCar_PlayerController : MonoBehaviour
{
    public Transform _LeftCar;
    public Transform _RightCar;
    /// <summary>
    /// True while the left car is at CarPosts[0], false at CarPosts[1]; _RightPost does the same
    /// with posts 2 and 3.
    /// </summary>
    public bool _LeftPost;
    public bool _RightPost;
    public float moveLaneTime;
    public Ease moveLaneEase;

    /// <summary>
    /// Needs at least four posts: 0 and 1 for the left car, 2 and 3 for the right.
    /// </summary>
    public Transform[] CarPosts;

    Sequence seq_left;
    Sequence seq_right;

    public UIEventTrigger btnLeft;
    public UIEventTrigger btnRight;

    void OnEnable()
    {
        // TwoCarEvent events are static, so the handlers are removed in OnDisable to stop a
        // disabled controller being called.
        TwoCarEvent.OnGame_StartE += TwoCarEvent_OnGame_StartE;
        TwoCarEvent.OnGame_PauseE += TwoCarEvent_OnGame_PauseE;
        TwoCarEvent.OnGame_EndE += TwoCarEvent_OnGame_EndE;
    }
    void OnDisable()
    {
        TwoCarEvent.OnGame_StartE -= TwoCarEvent_OnGame_StartE;
        TwoCarEvent.OnGame_PauseE -= TwoCarEvent_OnGame_PauseE;
        TwoCarEvent.OnGame_EndE -= TwoCarEvent_OnGame_EndE;
    }

    void TwoCarEvent_OnGame_StartE()
    {
    }

    void TwoCarEvent_OnGame_PauseE()
    {
    }

    void TwoCarEvent_OnGame_EndE()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        btnLeft.onPress.Add(new EventDelegate(MoveLeftCar));
        btnRight.onPress.Add(new EventDelegate(MoveRightCar));

        InitGame();
    }

    void InitGame()
    {
        // The flags must match these starting posts, because each move flips the flag before
        // choosing a target.
        _LeftCar.position = CarPosts[0].position;
        _RightCar.position = CarPosts[3].position;

        _LeftPost = true;
        _RightPost = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            MoveLeftCar();
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            MoveRightCar();
        }
    }

    void MoveLeftCar()
    {
        if (TwoCar_GameController.Instance.isGamePaused) { return; }

        TwoCarEvent.PlaySfx(SFX_STATE.SFX_Turn);

        // Flip first: from the start state (true, post 0) the first press sets false, moving the
        // car to post 1 with a +25 degree tilt.
        _LeftPost = !_LeftPost;
        
        Vector3 newPos = _LeftCar.localPosition;

        if (_LeftPost)
        {          
            newPos = CarPosts[0].position;

            
            _LeftCar.DOLocalRotate(new Vector3(0, -25, 0), (moveLaneTime * 0.5f)).OnComplete(delegate () {                
                OnMoveLaneCompleted(_LeftCar);
            });            
        }
        else
        {
            newPos = CarPosts[1].position;

            _LeftCar.DOLocalRotate(new Vector3(0, 25, 0), (moveLaneTime  * 0.5f)).OnComplete(delegate () {                
                OnMoveLaneCompleted(_LeftCar);
            });
        }

        _LeftCar.DOMove(newPos, moveLaneTime, false).SetEase(moveLaneEase);
    }

    void MoveRightCar()
    {
        if (TwoCar_GameController.Instance.isGamePaused) { return; }

        TwoCarEvent.PlaySfx(SFX_STATE.SFX_Turn);

        _RightPost = !_RightPost;

        Vector3 newPos = _RightCar.localPosition;

        if (_RightPost)
        {
            newPos = CarPosts[2].position;

            _RightCar.DOLocalRotate(new Vector3(0, -25, 0), (moveLaneTime * 0.5f)).OnComplete(delegate () {                
                OnMoveLaneCompleted(_RightCar);
            });
        }
        else
        {
            newPos = CarPosts[3].position;

            _RightCar.DOLocalRotate(new Vector3(0, 25, 0), (moveLaneTime * 0.5f)).OnComplete(delegate () {                
                OnMoveLaneCompleted(_RightCar);
            });
        }

       
        _RightCar.DOMove(newPos, moveLaneTime, false).SetEase(moveLaneEase);
        
    }

    /// <summary>
    /// Takes the second half of moveLaneTime, so tilting out and back together last as long as the
    /// position tween.
    /// </summary>
    void OnMoveLaneCompleted(Transform targetCar)
    {                
        targetCar.DOLocalRotate(Vector3.zero, (moveLaneTime * 0.5f));
    }


}
