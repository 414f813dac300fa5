// The start: plays Unity's part for the scripts in src/. It gives the engine stand-in the build list,
// builds each scene's objects in code as its scene file would, runs frames and takes clicks (README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	const float FrameTime = 0.02f;

	public static void Main()
	{
		Start();
		// Ends at the end of input or once a script calls Application.Quit.
		for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;) Command(line);
		if (Application.hasQuit) Console.WriteLine("Application.Quit: the player ends");
	}

	// Gives the engine the build list and loads MainMenuGame.
	public static void Start()
	{
		Application.levels = new[] { "MainMenuGame", "GamePlay" };
		// The cast gives the conditional a delegate type. Any name but GamePlay builds the menu.
		Application.build = level => (level == "GamePlay" ? (Action)GamePlay : MainMenuGame)();
		Application.LoadLevel(0);
		// The load runs at the end of this frame, which builds the menu and runs Awake and Start,
		// so the first command finds its objects.
		PlayerLoop.Frame(FrameTime);
	}

	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait")
			for (int n = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); n > 0 && !Application.hasQuit; n--) PlayerLoop.Frame(FrameTime);
		else if (words[0] == "show") Show();
		else if (words.Length > 1 && PlayerLoop.Find(words[0]) is GameObject target) target.SendMessage(words[1], words[2..]);
		else Debug.LogError("No object " + words[0] + ", or no method named");
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel + " " + Application.levels[Application.loadedLevel] + ", timeScale " + Time.timeScale);
		foreach (var o in PlayerLoop.objects.Where(o => o.activeSelf))
			Console.WriteLine("  " + o.name + string.Concat(o.components.Select(c => c switch
			{
				Image i => " fill " + i.fillAmount + (i.overrideSprite ? ", sprite " + i.overrideSprite.name : ""),
				Text t => " \"" + t.text + "\"",
				Rigidbody r => " velocity " + r.velocity,
				_ => ""
			})));
	}

	static GameObject Obj(string name, bool active = true)
	{
		var o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name) where T : Component, new() => Obj(name).AddComponent<T>();

	static Transform At(string name, float x, float y, float z)
	{
		var t = Obj(name).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	// A prefab is not a scene object: it gets no frames and no tag search finds it.
	static GameObject Prefab(string name, string tag)
	{
		var o = new GameObject(name) { tag = tag };
		o.AddComponent<Rigidbody>();
		o.AddComponent<Collider>();
		// Clones made from it by Instantiate join the loop again, because the GameObject
		// constructor registers them.
		PlayerLoop.objects.Remove(o);
		return o;
	}

	static void MainMenuGame()
	{
		Add<IntegrationManager>("IntegrationManager");
		var menu = Add<LevelSelection>("LevelSelection");
		menu.levelSelection = Obj("LevelSelectionPanel", false);
		menu.loading = Obj("LoadingPanel", false);
		menu.ExitPanel = Obj("ExitPanel", false);
		var services = Add<LeaderBoardManager>("LeaderBoardManager");
		services.hasServices = true;
		services.PlayerIcon = Add<Image>("PlayerIcon");
		services.PlayerName = Add<Text>("PlayerName");
		services.PlayerID = Add<Text>("PlayerID");
		var subscription = Add<WWWFormScore>("WWWFormScore");
		subscription.Account = WWWFormScore.ChooseAccount.Zennetor;
		subscription.Status = Add<Text>("Status");
		var loading = Add<Loading>("Loading");
		loading.bar = Add<Image>("LoadingBar");
		// Deactivated after wiring, so Loading gets no Awake or Start until something activates
		// it.
		loading.gameObject.SetActive(false);
	}

	static void GamePlay()
	{
		Add<IntegrationManager>("IntegrationManager");
		var car = Obj("Car");
		car.tag = "playercar";
		car.AddComponent<Collider>();
		var player = car.AddComponent<PlayerController>();
		player.Power = Add<Image>("Power");
		player.GameOverUi = Obj("GameOverUi", false);
		var enemy = At("Enemy", 0, 0, 20).gameObject;
		var carGun = car.AddComponent<playercarshooting_>();
		carGun.Bullet = Prefab("Bullet", "Untagged");
		carGun.bulletSpwanPoint = At("CarSpawnPoint", 0, 1, 2);
		carGun.PlayerPosition = enemy;
		var enemyGun = enemy.AddComponent<Shooting>();
		enemyGun.isFiring = true;
		enemyGun.Bullet = Prefab("AiBullet", "AiBullet");
		enemyGun.bulletSpwanPoint = At("EnemySpawnPoint", 0, 1, 18);
		Add<UiManager>("UiManager").PausePanel = Obj("PausePanel", false);
		var path = Add<PathManager>("PathManager");
		path.waypoints = new[] { At("Waypoint", 0, 0, 0), At("Waypoint", 0, 0, 10), At("Waypoint", 5, 0, 20) };
		// Corner becomes a child of PathManager without being a waypoint, so the children number
		// four and the waypoints three.
		foreach (var t in path.waypoints.Append(At("Corner", 5, 0, 10))) t.SetParent(path.transform);
	}
}
