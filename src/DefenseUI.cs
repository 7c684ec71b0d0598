/*
 * Each frame, fills a bar with the ratio of current to max defense and shows the current defense
 * as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefenseUI : MonoBehaviour
{
    public Image defenseBar;

    public PlayerHealth playerHealth;
    public Text defenseText;

     public void SetPlayer(PlayerHealth selectedPlayer)
    {
        playerHealth = selectedPlayer;
    }

    void Update()
    {
        // For example, 3 defense out of 4 fills the bar to 0.75, within the Image fill range of 0
        // to 1.
        defenseBar.fillAmount = (float)playerHealth.currentDefense / playerHealth.maxDefense;
        defenseText.text = " " + playerHealth.currentDefense.ToString();
    }
}
