// Plain stand-in for the audio toolkit's AudioController: it prints what it would play.
using UnityEngine;

public static class AudioController
{
	public static void PlayMusic(string audioID)
	{
		Debug.Log("music " + audioID);
	}

	public static void Play(string audioID)
	{
		Debug.Log("sound " + audioID);
	}
}
