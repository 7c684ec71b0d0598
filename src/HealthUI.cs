/*
 * Each frame, fills a bar with the ratio of current to max health and shows the current health as
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour
{
    public Image healthBar;

    public PlayerHealth playerHealth;
    public Text healthText;

    public void SetPlayer(PlayerHealth selectedPlayer)
    {
        playerHealth = selectedPlayer;
    }

    void Update()
    {
        // For example, 80 health out of 100 fills the bar to 0.8, within the Image fill range of 0
        // to 1.
        healthBar.fillAmount = (float)playerHealth.currentHealth / playerHealth.maxHealth;
        healthText.text = " " + playerHealth.currentHealth.ToString();
    }
}
