/*
 * An enemy car drives along world z from its spawn point to zero, carrying a mesh borrowed from
 * the enemy-mesh pool. SetEnemy is called after the car is taken from its pool: it clears physics,
 * attaches a mesh and starts a linear tween whose completion calls OnReachEnd. OnReachEnd returns
 * the mesh and deactivates the car, which hands it back to its own pool. Game start and reset do
 * this for every active car.
 */
using UnityEngine;
using DG.Tweening;

public class TwoCar_EnemyCar : MonoBehaviour 
{
	public float moveSpeed;
    public float moveDuration;

	public GameObject carMesh;
	public Rigidbody mRigid;
	public Tween mTween;
    public Vector3 forceDir;
	public float forcePower;

	void OnEnable () 
	{
		TwoCarEvent.OnGame_StartE += OnReachEnd;
		TwoCarEvent.OnGame_PauseE += TwoCarEvent_OnGame_PauseE;
		TwoCarEvent.OnGame_EndE += TwoCarEvent_OnGame_EndE;
		TwoCarEvent.OnGame_ResetE += OnReachEnd;
	}

	void OnDisable()
	{
		TwoCarEvent.OnGame_StartE -= OnReachEnd;
		TwoCarEvent.OnGame_PauseE -= TwoCarEvent_OnGame_PauseE;
		TwoCarEvent.OnGame_EndE -= TwoCarEvent_OnGame_EndE;
		TwoCarEvent.OnGame_ResetE -= OnReachEnd;
	}

	void TwoCarEvent_OnGame_PauseE ()
	{
		mTween.Pause();
		// Pausing and then toggling back when the game is not paused leaves the tween playing
		// exactly when isGamePaused is false.
		if(	!TwoCar_GameController.Instance.isGamePaused)
		{
			mTween.TogglePause();
		}
	}

	void TwoCarEvent_OnGame_EndE ()
	{
		mTween.Pause();	
	}

	public void SetEnemy()
	{
		if (mTween != null && mTween.IsPlaying())
		{
			mTween.Kill();
		}

        mRigid.velocity = Vector3.zero;
        mRigid.angularVelocity = Vector3.zero;
        mRigid.rotation = Quaternion.identity;


		carMesh = TwoCar_GameController.Instance.Pool_EnemyMesh.GetItem(transform.position);
		carMesh.transform.SetParent(transform);
		moveSpeed = TwoCar_GameController.Instance.moveSpeed + speedLevel;
		// Duration is distance over speed. At z = 100 on level 1, the speed is 22 + 1.5 = 23.5, so
		// the trip takes about 4.26 seconds.
		moveDuration = transform.position.z / moveSpeed;

		mTween = transform.DOMoveZ(0, moveDuration)
            .SetEase( Ease.Linear)
			.OnComplete(OnReachEnd);

	}

    float speedLevel
    {
        get
        {
            // Each level adds 1.5 to the car's speed, so level 2 adds 3.
            return TwoCar_GameController.Instance.currentLevel * 1.5f;
        }
    }


	void OnReachEnd()
	{
		if (mTween != null && mTween.IsActive())
		{
			mTween.Kill();
		}

		if (carMesh != null)
		{
			carMesh.transform.SetParent(TwoCar_GameController.Instance.Pool_EnemyMesh.transform);
			carMesh.SetActive(false);
			carMesh = null;
		}

		gameObject.SetActive(false);
	}

	void OnCollisionEnter(Collision col)
	{

		if(col.collider.CompareTag("PlayerCar"))
		{
			TwoCarEvent.PlaySfx(SFX_STATE.SFX_Hit);

			TwoCar_GameController.Instance.Pool_ParticleHit.SpawnItem(col.contacts[0].point);


            // The game-end handler pauses the tween, so the impulse and torque alone move the car.
            mRigid.AddForce(forceDir * forcePower, ForceMode.Impulse);
            mRigid.AddTorque(forceDir * forcePower);

            // Cleanup waits one second so the knockback plays before the car and its mesh are put
            // away.
            Invoke("OnReachEnd", 1f);

            TwoCarEvent.OnGame_End();
        }

	}


}
