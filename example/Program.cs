// The start: plays Unity's part. It registers the splash scene (0) and the game scene (1), builds each
// from the components of src/ with the values a scene file would hold, loads scene 0 and then runs
// the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using AnimationOrTween;
using VacuumShaders.CurvedWorld;

public class Program
{
	static readonly float[] lanes = { -4.5f, -1.5f, 1.5f, 4.5f };

	static List<GameObject> panels = new List<GameObject>();
	static List<UILabel> labels = new List<UILabel>();
	public static TwoCar_UI ui;
	public static TwoCar_PlayerController player;
	public static TwoCar_EnvironmentController road;
	public static BG_Mover posts;
	public static CurvedWorld_GlobalController curve;
	static string onScreen = "";

	static Program()
	{
		Host.frame += WatchScreen;
	}

	public static void Main()
	{
		Start();
		Run("help");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line);
		}
	}

	public static void Start()
	{
		Host.scenes.Clear();
		Host.scenes.Add(BuildSplash);
		Host.scenes.Add(BuildGame);
		SceneManager.LoadScene(0);
		Host.Run(0);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string word = words.Length > 1 ? words[1] : "";
		if (words.Length == 0) { return; }
		if (words[0] == "wait" && float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			Host.Run(seconds);
		}
		else if (words[0] == "key" && word.Length == 1 && Enum.TryParse(char.IsDigit(word[0]) ? "Alpha" + word : word, true, out KeyCode key))
		{
			Host.Press(key);
		}
		else if (words[0] == "click" || words[0] == "press")
		{
			GameObject found = GameObject.Find(word);
			UIEventTrigger button = found == null ? null : found.GetComponent<UIEventTrigger>();
			if (button == null) { Debug.Log(word + " is not on screen"); }
			else if (words[0] == "click") { button.OnClick(); }
			else { button.OnPress(true); }
		}
		else if (words[0] == "show")
		{
			Show();
		}
		else
		{
			Debug.Log("commands: wait SECONDS, key A|D|1|2, click NAME, press NAME, show, quit");
		}
	}

	static void Show()
	{
		Debug.Log("on screen: " + OnScreen());
		Debug.Log("labels: " + string.Join(", ", labels.Where(l => l.gameObject.activeInHierarchy).Select(l => l.gameObject.name + " " + l.text)));
		if (player == null) { return; }
		Debug.Log("level " + TwoCar_GameController.Instance.currentLevel + ", speed " + TwoCar_GameController.Instance.moveSpeed);
		Debug.Log("cars: left " + At(player._LeftCar) + ", right " + At(player._RightCar));
		Debug.Log("enemies: " + string.Join(", ", TwoCar_GameController.Instance.Pool_EnemyCar.PoolList.Where(e => e.activeInHierarchy).Select(e => At(e.transform))));
		Debug.Log("road z: " + string.Join(" ", road.EnvironmentList.Select(e => e.transform.localPosition.z.ToString("0.0", CultureInfo.InvariantCulture))));
		Debug.Log("posts z: " + string.Join(" ", posts.ItemList.Select(p => p.localPosition.z.ToString("0.0", CultureInfo.InvariantCulture))));
		Debug.Log("bend: " + curve._V_CW_Y_Bend_Size_GLOBAL.ToString("0.00", CultureInfo.InvariantCulture));
	}

	static string At(Transform item)
	{
		int post = Array.FindIndex(lanes, x => Math.Abs(x - item.position.x) < 0.01f);
		return string.Format(CultureInfo.InvariantCulture, "x {0:0.0} z {1:0.0}{2}", item.position.x, item.position.z, post < 0 ? "" : " (post " + post + ")");
	}

	static string OnScreen()
	{
		string names = string.Join(" ", panels.Where(p => p.activeInHierarchy).Select(p => p.name));
		return names == "" ? "nothing" : names;
	}

	/// <summary>
	/// Says which panels come and go as the frames run.
	/// </summary>
	static void WatchScreen()
	{
		string now = OnScreen();
		if (now != onScreen) { Debug.Log("on screen: " + now); }
		onScreen = now;
	}

	static void BuildSplash()
	{
		Debug.Log("scene 0: splash");
		panels = new List<GameObject>();
		labels = new List<UILabel>();
		player = null;
		var splash = Make("SplashScreen").AddComponent<TwoCar_SplashScreen>();
		GameObject logo = Panel("LogoPanel");
		splash.audioPeanut = Make("LogoSound");
		splash.audioPeanut.SetActive(false);
		panels.Add(splash.audioPeanut);
		GameObject screen = Panel("SplashPanel");
		splash.enter_peanut = Play(splash.gameObject, logo, true);
		splash.exit_peanut = Play(splash.gameObject, logo, false);
		splash.enter_splash = Play(splash.gameObject, screen, true);
		splash.exit_splash = Play(splash.gameObject, screen, false);
	}

	static void BuildGame()
	{
		Debug.Log("scene 1: game");
		panels = new List<GameObject>();
		labels = new List<UILabel>();
		var game = Make("GameController").AddComponent<TwoCar_GameController>();
		game.defaultMoveSpeed = game.moveSpeed = 20;
		var prefabs = Make("Prefabs");
		prefabs.SetActive(false);
		var car = Make("EnemyCar", prefabs.transform).AddComponent<TwoCar_EnemyCar>();
		car.mRigid = car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<Collider>().radius = 1;
		car.forceDir = new Vector3(0, 0.5f, 1);
		car.forcePower = 10;
		game.Pool_EnemyCar = Pool("EnemyCarPool", 6, car.gameObject);
		game.Pool_EnemyMesh = Pool("EnemyMeshPool", 6, Make("Truck", prefabs.transform), Make("Sedan", prefabs.transform));
		game.Pool_ParticleHit = Pool("HitParticlePool", 1, Make("HitParticle", prefabs.transform));

		road = Make("Road").AddComponent<TwoCar_EnvironmentController>();
		road.postOffset = 30;
		road.mEase = Ease.Linear;
		road.EnvironmentList = Enumerable.Range(0, 8).Select(i => Make("RoadSegment" + i, road.transform).AddComponent<TwoCar_Environment>()).ToList();

		var spawner = Make("EnemySpawner").AddComponent<TwoCar_EnemySpawner>();
		spawner.SpawningDelay = 1;
		spawner.SpawnPosts = Posts("SpawnPost", spawner.transform, 200);

		player = Make("Player").AddComponent<TwoCar_PlayerController>();
		player.CarPosts = Posts("CarPost", player.transform, 2);
		player._LeftCar = PlayerCar("LeftCar");
		player._RightCar = PlayerCar("RightCar");
		player.moveLaneTime = 0.4f;
		player.moveLaneEase = Ease.OutQuad;

		var bend = Make("CurveController").AddComponent<TwoCar_CurveController>();
		bend._GlobalController = curve = Make("CurvedWorld").AddComponent<CurvedWorld_GlobalController>();
		bend.animTime = 1;
		bend.mEase = Ease.InOutBack;
		Make("Audio").AddComponent<TwoCar_Audio>();
		Make("Ads").AddComponent<TwoCar_Ads>();

		posts = Make("Background").AddComponent<BG_Mover>();
		posts.postOffset = 40;
		posts.defaultMoveSpeed = 20;
		posts.mEase = Ease.Linear;
		posts.ItemList = Enumerable.Range(0, 6).Select(i => Make("BackgroundPost" + i, posts.transform).transform).ToArray();

		ui = Make("UI").AddComponent<TwoCar_UI>();
		GameObject menu = Panel("MenuPanel"), play = Panel("GamePanel"), pause = Panel("PausePanel"), result = Panel("ResultPanel");
		ui.btnStart = Button("btnStart", menu);
		ui.game_score = Label("GameScore", play, "0");
		ui.btnPauseSmall = Button("btnPauseSmall", play);
		player.btnLeft = Button("btnLeft", play);
		player.btnRight = Button("btnRight", play);
		ui.pauseObj_1 = Label("Paused", pause, "PAUSED").gameObject;
		ui.pauseObj_2 = Label("PauseHint", pause, "tap to go on").gameObject;
		ui.pause_Count = Label("PauseCount", pause, "3");
		ui.btnPauseBig = Button("btnPauseBig", pause);
		ui.result_score = Label("ResultScore", result, "0");
		ui.result_highscore = Label("ResultBest", result, "0");
		ui.btnRestart = Button("btnRestart", result);
		ui.menu_enter = Play(ui.gameObject, menu, true);
		ui.menu_exit = Play(ui.gameObject, menu, false);
		ui.game_enter = Play(ui.gameObject, play, true, posts.StartMove);
		ui.game_exit = Play(ui.gameObject, play, false, posts.StopMovement);
		ui.pause_enter = Play(ui.gameObject, pause, true, posts.PauseMovement);
		ui.pause_exit = Play(ui.gameObject, pause, false, posts.PauseMovement);
		ui.result_enter = Play(ui.gameObject, result, true);
		ui.result_exit = Play(ui.gameObject, result, false);
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0)
	{
		var made = new GameObject(name);
		made.transform.SetParent(parent);
		made.transform.localPosition = new Vector3(x, 0, z);
		return made;
	}

	static GameObject Panel(string name)
	{
		GameObject panel = Make(name);
		panel.AddComponent<ObjectActivator>();
		panel.SetActive(false);
		panels.Add(panel);
		return panel;
	}

	static UIEventTrigger Button(string name, GameObject panel)
	{
		return Make(name, panel.transform).AddComponent<UIEventTrigger>();
	}

	static UILabel Label(string name, GameObject panel, string text)
	{
		var label = Make(name, panel.transform).AddComponent<UILabel>();
		label.text = text;
		labels.Add(label);
		return label;
	}

	/// <summary>
	/// An enter tween turns its panel on; an exit tween hands on to the panel's DisableThis. Both then
	/// hand on to the callbacks given.
	/// </summary>
	static UIPlayTween Play(GameObject holder, GameObject panel, bool enter, params EventDelegate.Callback[] finished)
	{
		var play = holder.AddComponent<UIPlayTween>();
		play.tweenTarget = panel;
		play.ifDisabledOnPlay = enter ? EnableCondition.EnableThenPlay : EnableCondition.DoNothing;
		if (!enter) { play.onFinished.Add(new EventDelegate(panel.GetComponent<ObjectActivator>().DisableThis)); }
		play.onFinished.AddRange(finished.Select(callback => new EventDelegate(callback)));
		return play;
	}

	static GamePool Pool(string name, int count, params GameObject[] prefabs)
	{
		var pool = Make(name).AddComponent<GamePool>();
		pool.PoolPrefabs = prefabs.ToList();
		pool.PoolList = new List<GameObject>();
		pool.debugPoolInitCount = count;
		return pool;
	}

	static Transform[] Posts(string name, Transform parent, float z)
	{
		return lanes.Select((x, i) => Make(name + i, parent, x, z).transform).ToArray();
	}

	static Transform PlayerCar(string name)
	{
		GameObject car = Make(name);
		car.tag = "PlayerCar";
		car.AddComponent<Collider>().radius = 1;
		return car.transform;
	}
}
