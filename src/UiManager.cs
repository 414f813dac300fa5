/*
 * Pause-menu button handlers that stop or restore game time, show or hide the pause panel, reload
 * the current scene or the main menu, and notify IntegrationManager when an instance exists.
 */
using UnityEngine;

public class UiManager : MonoBehaviour
{
	public GameObject PausePanel;
	void Start()
	{
		
	}

	public void OnPauseBtn()
	{
		if(IntegrationManager.Instance)
		{
			IntegrationManager.Instance.GamePausePanel();
		}
		Time.timeScale = 0;
		PausePanel.SetActive(true);
	}

	public void OnResumeBtn()
	{
		Time.timeScale = 1;
		PausePanel.SetActive(false);
		if(IntegrationManager.Instance)
		{
			IntegrationManager.Instance.GamePausePanel();
		}
	}
	
	public void OnReplyBtn()
	{
		// Time.timeScale is global and survives scene loads, so it is reset to 1 before loading
		// the new scene.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
		if(IntegrationManager.Instance)
		{
			IntegrationManager.Instance.GamePausePanel();
		}
	}

	public void OnMenuBtn()
	{
		Time.timeScale = 1;
		Application.LoadLevel("MainMenuGame");
		if(IntegrationManager.Instance)
		{
			IntegrationManager.Instance.GamePausePanel();
		}
	}
}
