/*
 * Each frame, writes the assigned player's coin count into a UI text, with a space before the
 * number.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinText : MonoBehaviour
{
    public Text coinText;

    public PlayerController player;

     public void SetPlayer(PlayerController selectedPlayer)
    {
        player = selectedPlayer;
    }

    void Update()
    {
        coinText.text = " " + player.coins.ToString();
    }
}
