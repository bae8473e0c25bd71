/*
 * A road segment that steps along local z in postOffset-long hops toward zero and wraps forward by
 * enviCount * postOffset once it passes behind zero. InitPostitioning must run first to set the
 * count, length and ease and to place the segment. StartMoving then tweens to the next lower
 * multiple and calls itself again on completion. It reads the controller's moveSpeed at each hop,
 * so a new speed applies from the next hop.
 */
using UnityEngine;
using DG.Tweening;

public class TwoCar_Environment : MonoBehaviour 
{
    public Tween mTween;

	int enviCount;
	float postOffset;
	Ease mEase;

	public void InitPostitioning(int index, int count, float envi_length, Ease _ease)
	{
		enviCount = count;
		postOffset = envi_length;
		mEase = _ease;

		transform.localPosition = new Vector3(0,0, index * postOffset);
	}

    public void PauseMovement()
    {
        mTween.Pause();
        if(!TwoCar_GameController.Instance.isGamePaused)
        {
            mTween.TogglePause();
        }
    }

    public void StopMovement()
    {
        mTween.Kill();
    }

	public void StartMoving()
	{

        if (mTween != null && mTween.IsPlaying())
        {
            mTween.Kill();
        }


		// Wraps a segment behind zero forward by enviCount * postOffset. The controller passes
		// Count as enviCount.
		if (transform.localPosition.z < 0)
		{
			float newPos = transform.localPosition.z + (enviCount * postOffset);
			transform.localPosition = new Vector3(0, 0, newPos);
		}

		float currentPost = transform.localPosition.z;
		float fixedMoveTo = 0;
		int fixedPost = 0;
		float distance = 0;
		float moveDur = 0;

		// With a length of 10, a segment at 25 moves to 20 in 5 / moveSpeed seconds, while one at
		// 20 moves a full step to 10. The int casts drop any fraction of the length.
		if (Mathf.Abs(currentPost % postOffset) > 0)
		{
			fixedPost = (int)currentPost / (int)postOffset;

		}
		else
		{
			fixedPost = (int)(currentPost - postOffset) / (int)postOffset;
		}


		fixedMoveTo = fixedPost * postOffset;
		distance = currentPost - fixedMoveTo;
		moveDur = distance / TwoCar_GameController.Instance.moveSpeed;
        
        mTween = transform.DOLocalMoveZ(fixedMoveTo, moveDur)
            .SetEase(mEase)
            .OnComplete(StartMoving);
	}
}
