using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives game-service UI. Every service call is gated on hasServices. While not connected, the UI
/// actions only start a connection, so the player must press again once connected.
/// </summary>
public class LeaderBoardManager : MonoBehaviour {

	public string LeaderBoard 	= "leaderboard_high_score";
	public bool isAvatarLoaded;

	int hiScore = 100;

	public Texture2D defaultIcon;

	public Image PlayerIcon;
	public Text PlayerName;
	public Text PlayerID;

	public bool hasServices;

	void OnEnable() {
		// Handlers are registered only if hasServices is already set when the component is
		// enabled.
		if(hasServices) {
			UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
			UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
			GameCenterManager.OnAuthFinished += OnAuthFinished;
			GameCenterManager.OnScoreSubmitted += OnScoreSubmitted;
		}
	}
	void OnDisable() {
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
		GameCenterManager.OnAuthFinished -= OnAuthFinished;
		GameCenterManager.OnScoreSubmitted -= OnScoreSubmitted;
	}
	void OnPlayerConnected() {
		

		if(UM_GameServiceManager.Instance.Player != null) {
			PlayerName.text = UM_GameServiceManager.Instance.Player.Name;
		}
	}

	void OnPlayerDisconnected() {
		PlayerName.text = "";
	}

	public void Share() {
		IntegrationManager.Instance.Share ();
	}
		
	void SubmitScore () {
		UM_GameServiceManager.Instance.SubmitScore (LeaderBoard, hiScore);
	}

	public void ProfileAction() {
		if(hasServices) {
			ShowLeaderBoardUI ();
		}
	}
		
	/// <summary>
	/// Show Achievement UI
	/// </summary>
	public void ShowAchievementUI() {
		if(!hasServices) {
			return;
		}
		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.Connected) {
			UM_GameServiceManager.Instance.ShowAchievementsUI();
		} else {
			UM_GameServiceManager.Instance.Connect ();
		}
	}

	/// <summary>
	/// Reset Achievements
	/// </summary>
	public void ResetAchievements() {
		if(!hasServices)
		{
			return;
		}
		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.Connected) {
			UM_GameServiceManager.Instance.ResetAchievements ();
		} else {
			UM_GameServiceManager.Instance.Connect ();
		}
	}

	public void SubmitAchievement (string ACH_ID , bool isIncrementalACH, float incValue) {
		// Incremental achievements advance by incValue. Others unlock outright and ignore
		// incValue.
		if(isIncrementalACH) {
			UM_GameServiceManager.Instance.IncrementAchievement(ACH_ID , incValue);
		} else {
			UM_GameServiceManager.Instance.UnlockAchievement (ACH_ID);
		}
	}
		
	/// <summary>
	/// Show LeaderBoard UI
	/// </summary>
	public void ShowLeaderBoardUI() {
		if(!hasServices)
		{
			return;
		}
		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.Connected) {
			// The score is submitted before the board opens, so hiScore is sent each time the
			// board is shown.
			SubmitScore ();
			UM_GameServiceManager.Instance.ShowLeaderBoardUI(LeaderBoard);
		} else {
			UM_GameServiceManager.Instance.Connect ();
		}
	}

	void OnScoreSubmitted(GK_LeaderboardResult result) {

		if(result.IsSucceeded) {
			// Reads the all-time score within the friends collection.
			GK_Score currentPlayerScore = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.FRIENDS);
			
			IOSNativePopUpManager.showMessage("Leaderboard " + currentPlayerScore.LongScore, "Score: " + currentPlayerScore.LongScore + "\n" + 
			                                  "Rank:" + currentPlayerScore.Rank);
		}
    }
	

	//--------------------------------------
	//  Game Services Handlers
	//--------------------------------------
	
	private void OnAuthFinished(SA.Common.Models.Result res) {
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Player Authed ", "ID: " + GameCenterManager.Player.Id + "\n" +
			                                  "Alias: " + GameCenterManager.Player.Alias); 
			GameCenterManager.LoadLeaderboardInfo(LeaderBoard);
			
		} else {
			IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed");
		}
	}
	

	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(hasServices)
		{
			if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.Connected)
			{
				if(UM_GameServiceManager.Instance.Player.SmallPhoto != null)
				{
					Texture2D profile = UM_GameServiceManager.Instance.Player.SmallPhoto;
					PlayerIcon.overrideSprite = Sprite.Create(profile, new Rect(0, 0, profile.width, profile.height), new Vector2(0.5f, 0.5f), 100.0f);


				}else if(!isAvatarLoaded)
				{
					// The flag is set before the request so the photo is requested once, not every
					// frame while SmallPhoto is still null.
					isAvatarLoaded = true;
					UM_GameServiceManager.Instance.Player.LoadSmallPhoto ();
				}
			}else
			{
				PlayerName.text = "Disconnected";

			}
		}
	}
}
