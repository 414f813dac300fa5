// Stand-in for the ads and sharing plug-in: prints which ad or share sheet would show. No ad service here.
using UnityEngine;

public class IntegrationManager : MonoBehaviour
{
	public static IntegrationManager Instance;

	void Awake() => Instance = this;
	public void HomeButton() => print("IntegrationManager: home ad shown");
	public void ExitGamePanel() => print("IntegrationManager: exit ad shown");
	public void GamePausePanel() => print("IntegrationManager: pause ad shown");
	public void Share() => print("IntegrationManager: share sheet shown");
}
