/*
 * Lowers the Power bar each time an AiBullet-tagged collider enters this trigger, and once the bar
 * empties, shows the game-over UI and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public Image Power;
    float health;
    public GameObject GameOverUi; //stores gameOverUi

    void Start()
    {
        // Image.fillAmount is clamped to 0..1, so this sets a full bar.
        Power.fillAmount = 100;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("AiBullet"))
        {
            Power.fillAmount -= 0.04f;
            print("Ai Bullet");
            if (Power.fillAmount == 0)
            {
                GameOverUi.SetActive(true);
                Time.timeScale = 0f;
            }
        }
    }
}
