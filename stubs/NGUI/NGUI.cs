// Replacement for the NGUI kit's few members that src/ and the example call (outside code): event
// delegates, a button trigger, a label and a play-tween that shows its target at once.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public class EventDelegate
{
	public delegate void Callback();

	Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			del.callback();
		}
	}
}

/// <summary>
/// Runs its lists when the input reaches it.
/// </summary>
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();

	public void OnClick()
	{
		EventDelegate.Execute(onClick);
	}

	public void OnPress(bool pressed)
	{
		if (pressed)
		{
			EventDelegate.Execute(onPress);
		}
	}
}

public class UILabel : MonoBehaviour
{
	public string text;
}

/// <summary>
/// Plays at once: turns an inactive target on when asked to, then runs onFinished.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public EnableCondition ifDisabledOnPlay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void Play(bool forward)
	{
		if (!tweenTarget.activeSelf && ifDisabledOnPlay == EnableCondition.EnableThenPlay)
		{
			tweenTarget.SetActive(true);
		}
		EventDelegate.Execute(onFinished);
	}
}
