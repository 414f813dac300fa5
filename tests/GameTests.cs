// Tests each part of the game through the example's scenes and commands, then the rules it rests on.
// One class, as the engine stand-in is static.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	static readonly string[] ToGamePlay = { "LevelSelection Level1", "wait 2.02" };

	public GameTests()
	{
		Time.timeScale = 1;
		Application.hasQuit = false;
		UM_GameServiceManager.Instance = new UM_GameServiceManager();
		Environment.SetEnvironmentVariable("LOCATION", null);
		File.Delete("PlayerPrefs.txt");
		Host.Start();
	}

	// Runs the example's commands; returns what came out on the console.
	static string Run(params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		// Errors go to the same writer, so LogError output is part of the returned text.
		Console.SetError(output);
		Array.ForEach(commands, Host.Command);
		return output.ToString();
	}

	static GameObject Find(string name) => PlayerLoop.Find(name);
	static int Count(string output, string text) => output.Split(text).Length - 1;

	[Fact]
	public void PlayShowsTheLevelPanel()
	{
		Assert.Contains("home ad shown", Run("LevelSelection PlayButtonClicked"));
		Assert.True(Find("LevelSelectionPanel").activeSelf);
	}

	[Fact]
	public void ExitAsksThenQuits()
	{
		Run("LevelSelection ExitPannelClicked");
		Assert.True(Find("ExitPanel").activeSelf);
		Run("LevelSelection ExitNoBtnClicked");
		Assert.False(Find("ExitPanel").activeSelf);
		Assert.Contains("exit ad shown", Run("LevelSelection ExitButtonClicked"));
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void LevelLoadsTwoSecondsAfterTheClickEvenAfterPauseAndMenu()
	{
		// The load comes two seconds after the click. At 1.9 s the menu is still loaded, and by
		// 2.1 s GamePlay is.
		Run("LevelSelection Level4", "wait 1.9");
		Assert.Equal(4, LevelSelection.LevelNum);
		Assert.True(Find("LoadingPanel").activeSelf);
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		// The next ToGamePlay only reaches GamePlay if time runs again after leaving a paused
		// game.
		Run("UiManager OnPauseBtn", "UiManager OnMenuBtn", "wait 0.02");
		Run(ToGamePlay);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SplashSceneReloadsTheMenu()
	{
		var panel = Find("LevelSelectionPanel");
		Run("LevelSelection SplashScene", "wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(panel);
		Assert.NotNull(Find("LevelSelectionPanel"));
	}

	[Fact]
	public void LoadingBarFollowsTheAsyncLoadByNameAndByIndex()
	{
		// Call tries overloads with fewer string parameters first, so "1" can reach one that takes
		// a number, while "GamePlay" falls back to text.
		foreach (var level in new[] { "GamePlay", "1" })
		{
			Host.Start();
			var bar = Find("LoadingBar").GetComponent<Image>();
			var loading = Find("Loading");
			// Progress rises by 0.25 a frame once loading starts. It is 0.5 after two frames and
			// done on the fourth, when the scene changes.
			Assert.DoesNotContain("ads Time", Run("Loading levelName " + level, "Loading SetActive true", "wait 0.04"));
			Assert.Equal(0.5f, bar.fillAmount);
			Assert.Contains("ads Time", Run("wait 0.02"));
			Assert.Equal(0, Application.loadedLevel);
			Run("wait 0.02");
			Assert.False(loading);
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	[Fact]
	public void PauseResumeReplayAndMenu()
	{
		Run(ToGamePlay);
		var car = Find("Car");
		var output = Run("UiManager OnPauseBtn");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("PausePanel").activeSelf);
		output += Run("UiManager OnResumeBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("PausePanel").activeSelf);
		output += Run("UiManager OnPauseBtn", "UiManager OnReplyBtn", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(car);
		Assert.Equal(1, Time.timeScale);
		output += Run("UiManager OnPauseBtn", "UiManager OnMenuBtn", "wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		// Each of the six clicks above shows the pause ad once.
		Assert.Equal(6, Count(output, "pause ad shown"));
	}

	[Fact]
	public void AiBulletsRunThePowerBarDownToGameOver()
	{
		Run(ToGamePlay);
		// Lets the enemy fire once, so an AiBullet(Clone) exists for the name-to-Collider
		// conversion.
		Run("wait 1.1");
		var power = Find("Power").GetComponent<Image>();
		Assert.Equal(1, power.fillAmount);
		Run("Car OnTriggerEnter Car");
		Assert.Equal(1, power.fillAmount);
		for (int hit = 0; hit < 24; hit++) Run("Car OnTriggerEnter AiBullet(Clone)");
		// Each hit takes 0.04, leaving 1 - 24 × 0.04 = 0.04, so the 25th hit empties the bar.
		Assert.Equal(0.04f, power.fillAmount, 4);
		Assert.False(Find("GameOverUi").activeSelf);
		Run("Car OnTriggerEnter AiBullet(Clone)");
		Assert.Equal(0, power.fillAmount);
		Assert.True(Find("GameOverUi").activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void EnemyFiresAfterOneSecondThenEveryTwoButNotWhilePaused()
	{
		Run(ToGamePlay);
		// The first shot comes after one second, then one every two. With timeScale 0 game time
		// stops, so no shot comes while paused.
		Assert.Equal(0, Count(Run("wait 0.9"), "Fire called"));
		Assert.Equal(1, Count(Run("wait 0.2"), "Fire called"));
		Assert.Equal(new Vector3(0, -5, -90), Find("AiBullet(Clone)").GetComponent<Rigidbody>().velocity);
		Assert.Equal(0, Count(Run("wait 1.8"), "Fire called"));
		Assert.Equal(1, Count(Run("wait 0.2"), "Fire called"));
		Assert.Equal(0, Count(Run("UiManager OnPauseBtn", "wait 3"), "Fire called"));
	}

	[Fact]
	public void PlayerFiresAtTheEnemy()
	{
		Run(ToGamePlay);
		Run("Car fireplayer");
		Assert.Equal(new Vector3(0, -5, 90), Find("Bullet(Clone)").GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void PathGizmosMarkWaypointsAndDrawTheLine()
	{
		Run(ToGamePlay);
		var output = Run("PathManager OnDrawGizmos");
		// There are three waypoint spheres, and a cube at Corner, which is a child of PathManager
		// but not a waypoint.
		Assert.Equal(3, Count(output, "gizmo sphere RGBA(1.000, 0.922, 0.016, 0.500)"));
		Assert.Contains("gizmo cube RGBA(1.000, 0.000, 1.000, 0.500) at (5.0, 0.0, 10.0)", output);
		Assert.Contains("gizmo line RGBA(1.000, 0.922, 0.016, 0.500) from (0.0, 0.0, 10.0) to (5.0, 0.0, 20.0)", output);
	}

	[Fact]
	public void GameServicesConnectThenSubmitAndShow()
	{
		var output = Run("LevelSelection SplashScene", "wait 0.02", "LeaderBoardManager ShowLeaderBoardUI", "wait 0.04");
		Assert.Equal(1, Count(output, "[pop-up] Player Authed : ID: G:" + Environment.UserName));
		Assert.Equal(Environment.UserName, Find("PlayerName").GetComponent<Text>().text);
		Assert.NotNull(Find("PlayerIcon").GetComponent<Image>().overrideSprite);
		output = Run("LeaderBoardManager ShowLeaderBoardUI");
		Assert.Matches(@"Score 100 submitted[\s\S]*Leaderboard leaderboard_high_score: 1\. " + Environment.UserName + " 100", output);
		Assert.Contains("[pop-up] Leaderboard 100: Score: 100\nRank:1", output);
	}

	[Fact]
	public void GameServicesOnlyConnectWhileDisconnectedAndNothingWithoutServices()
	{
		var manager = Find("LeaderBoardManager").GetComponent<LeaderBoardManager>();
		manager.hasServices = false;
		Assert.Equal("", Run("LeaderBoardManager ShowLeaderBoardUI", "LeaderBoardManager ShowAchievementUI", "LeaderBoardManager ProfileAction"));
		Assert.Equal(UM_ConnectionState.Disconnected, UM_GameServiceManager.Instance.ConnectionSate);
		manager.hasServices = true;
		foreach (var click in new[] { "ShowLeaderBoardUI", "ShowAchievementUI", "ResetAchievements" })
		{
			UM_GameServiceManager.Instance = new UM_GameServiceManager();
			// From a disconnected state a click only connects. It neither submits nor shows
			// anything.
			Assert.DoesNotMatch("submitted|Achievements:|Leaderboard leaderboard_high_score:", Run("LeaderBoardManager " + click));
			Assert.Equal(UM_ConnectionState.Connected, UM_GameServiceManager.Instance.ConnectionSate);
		}
	}

	[Fact]
	public void AchievementsIncrementOrUnlock()
	{
		// Increments add up to 30 + 30 = 60%. An unlock sets 100% whatever number is passed.
		Run("LeaderBoardManager ShowAchievementUI", "LeaderBoardManager SubmitAchievement speed true 30", "LeaderBoardManager SubmitAchievement speed true 30");
		var output = Run("LeaderBoardManager SubmitAchievement win false 5", "LeaderBoardManager ShowAchievementUI");
		Assert.Contains("Achievements: speed 60% win 100%", output);
		Assert.Equal("Achievements:" + Environment.NewLine, Run("LeaderBoardManager ResetAchievements", "LeaderBoardManager ShowAchievementUI"));
	}

	static string SubscriptionUrl() => (string)typeof(WWWFormScore).GetField("subscribeUrl", BindingFlags.NonPublic | BindingFlags.Instance)
		.GetValue(Find("WWWFormScore").GetComponent<WWWFormScore>());

	// The subscription and the geocoding reach the services' replacement through HTTP_PROXY (see .ci/run).
	[Fact]
	public void SubscriptionSendsTheCountryStoredFromTheLocation()
	{
		PlayerPrefs.SetString("PlayerGPS", "jo doe@mail.example");
		Environment.SetEnvironmentVariable("LOCATION", "52.52,13.40");
		var build = Application.build;
		// The wrapper runs after the scene is built and before Wake, so the key is in place before
		// Awake and Start.
		Application.build = level => { build(level); Find("WWWFormScore").GetComponent<WWWFormScore>().playerPrefsKey = "Land"; };
		Assert.Contains("Successjo doe@mail.example", Run("LevelSelection SplashScene", "wait 0.06"));
		Assert.Equal("DE", PlayerPrefs.GetString("Land"));
		Assert.Equal("Coutry DE", Find("Status").GetComponent<Text>().text);
		Run("LevelSelection SplashScene", "wait 0.02");
		// The stored country is used on the next load. The email is URL-encoded, with a space as +
		// and @ as %40.
		Assert.Equal("http://www.subscribe.example/xee/subscribe.php?name=Zennetor&email=jo+doe%40mail.example&city=DE", SubscriptionUrl());
	}

	[Fact]
	public void SubscriptionWithoutEmailOrCountryLogsTheErrorAndStoresNothing()
	{
		Environment.SetEnvironmentVariable("LOCATION", "0,0");
		var output = Run("LevelSelection SplashScene", "wait 0.04");
		Assert.Equal("www.subscribe.example/xee/subscribe.php", SubscriptionUrl());
		Assert.Contains("Loading Error400 Bad Request", output);
		Assert.False(PlayerPrefs.HasKey("Country"));
	}
}
