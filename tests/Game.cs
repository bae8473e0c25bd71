using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as README does, with a best-score file and a seed of the test's own, and keeps
/// what it prints.
/// </summary>
public abstract class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly float started;

	protected Game()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		UnityEngine.Random.InitState(2);
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		Console.SetOut(output);
		Program.Start();
		started = Time.time;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
	}

	protected string Said { get { return output.ToString(); } }
	protected static TwoCar_GameController Controller { get { return TwoCar_GameController.Instance; } }

	protected static void Enter(params string[] lines)
	{
		foreach (string line in lines) { Program.Run(line); }
	}

	protected static void Play()
	{
		Enter("wait 5", "click btnStart");
	}

	/// <summary>
	/// The engine's clock runs on from test to test; this is the time that many seconds after this
	/// test's start, as the game prints it.
	/// </summary>
	protected string At(float seconds)
	{
		return (started + seconds).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A second on (past the buttons' 0.8 s), sends an enemy at the left car as the spawner sends
	/// one, and runs until it has hit.
	/// </summary>
	protected static TwoCar_EnemyCar Ram()
	{
		Enter("wait 1");
		var enemy = Controller.Pool_EnemyCar.GetItem(Program.player._LeftCar.position + new Vector3(0, 0, 10)).GetComponent<TwoCar_EnemyCar>();
		enemy.SetEnemy();
		Enter("wait 0.5");
		return enemy;
	}

	protected static bool On(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected int Count(string part)
	{
		return Said.Split(part).Length - 1;
	}

	/// <summary>
	/// What the show command prints, without the time.
	/// </summary>
	protected string Show()
	{
		int from = Said.Length;
		Enter("show");
		return string.Join("\n", Said.Substring(from).Split('\n').Select(line => line.Substring(line.IndexOf(' ') + 1)));
	}

	protected static float[] Z(System.Collections.Generic.IEnumerable<Transform> items)
	{
		return items.Select(item => item.localPosition.z).ToArray();
	}

	protected static GameObject[] Enemies()
	{
		return Controller.Pool_EnemyCar.PoolList.Where(e => e.activeSelf).ToArray();
	}
}
