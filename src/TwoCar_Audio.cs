/*
 * Forwards music and sound events to AudioController, passing each enum value's name as the string
 * key.
 */
using UnityEngine;

public class TwoCar_Audio : MonoBehaviour
{
	void OnEnable()
	{
		TwoCarEvent.PlayMusicE += TwoCarEvent_PlayMusicE;
		TwoCarEvent.PlaySfxE += TwoCarEvent_PlaySfxE;
	}

	void OnDisable()
	{
		TwoCarEvent.PlayMusicE -= TwoCarEvent_PlayMusicE;
		TwoCarEvent.PlaySfxE -= TwoCarEvent_PlaySfxE;
	}

	void TwoCarEvent_PlayMusicE (BGM_STATE state)
	{
		AudioController.PlayMusic(state.ToString());
	}

	void TwoCarEvent_PlaySfxE (SFX_STATE state)
	{
		AudioController.Play(state.ToString());
	}

}
