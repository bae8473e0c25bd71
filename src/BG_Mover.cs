/*
 * Moves a set of posts along local z in a looping DOTween sequence. Awake lays the posts out
 * postOffset apart. StartMove restores the default speed and builds a sequence in which each post
 * tweens down to the next lower multiple of postOffset. When the sequence completes it is rebuilt,
 * so the posts keep stepping toward zero and wrap forward once they pass behind it. PauseMovement
 * and StopMovement act on the current sequence, so StartMove must have run first.
 */
using UnityEngine;
using DG.Tweening;

public class BG_Mover : MonoBehaviour 
{
    public float postOffset;
    public float defaultMoveSpeed;
    public float moveSpeed;
    public Ease	 mEase;
    public Transform[] ItemList;

    public Sequence BgMoverSeq;
    public Tween[] EnviTween;

    void Awake()
    {
		EnviTween = new Tween[ItemList.Length];
		ResetPosts();
    }

    public void PauseMovement()
    {
        // Pausing and then toggling back when the game is not paused leaves the sequence playing
        // exactly when isGamePaused is false.
        BgMoverSeq.Pause();
        if(!TwoCar_GameController.Instance.isGamePaused)
        {
            BgMoverSeq.TogglePause();
        }
    }

    public void StopMovement()
    {
        BgMoverSeq.Kill();
    }

    void ResetPosts()
    {
        for(int i = 0; i < ItemList.Length; i++)
        {
			ItemList[i].localPosition = new Vector3(0,0, i * postOffset);
        }
    }

    public void StartMove()
    {
        moveSpeed = defaultMoveSpeed;
        StartMovingBG();
    }

    void StartMovingBG()
    {
        //Reset Sequence
        if (BgMoverSeq != null && BgMoverSeq.IsPlaying())
        {
            BgMoverSeq.Kill();
        }
        BgMoverSeq = DOTween.Sequence();

        //Reposition
        for(int i = 0; i < ItemList.Length; i++)
        {

			// A post behind zero jumps forward by Length * postOffset. With 4 posts and an
			// offset of 10, z = -10 becomes 30.
			if(ItemList[i].localPosition.z < 0)
			{
				float newPos = ItemList[i].localPosition.z + (ItemList.Length * postOffset);
				ItemList[i].localPosition = new Vector3(0,0,newPos);
			}

            float currentPost = ItemList[i].localPosition.z;
            float fixedMoveTo = 0;
            int fixedPost = 0;
            float distance = 0;
            float moveDur = 0;

			// A post at 25 with an offset of 10 goes to 20 (distance 5). A post at 30 lies on a
			// multiple, so it goes one full step to 20. A post at 0 goes to -10 and wraps on the
			// next pass.
			if(Mathf.Abs(currentPost % postOffset) > 0)
			{	
				fixedPost = (int)currentPost / (int)postOffset;

			}
			else
			{
				fixedPost = (int)(currentPost-postOffset) / (int)postOffset;
			}


			fixedMoveTo = fixedPost * postOffset;
			distance = currentPost - fixedMoveTo;
			moveDur = distance / moveSpeed;

			EnviTween[i] = ItemList[i].DOLocalMoveZ(fixedMoveTo, moveDur).SetEase(mEase);
			// Every tween is inserted at time 0, so all posts move together and the sequence ends
			// when the longest move ends.
			BgMoverSeq.Insert(0,EnviTween[i]);
        }

        BgMoverSeq.OnComplete(StartMovingBG);
    }

}
