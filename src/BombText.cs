/*
 * Each frame, writes the assigned player's bomb count into a UI text, with a space before the
 * number.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombText : MonoBehaviour
{
    public Text bombText;

    public PlayerController player;

     public void SetPlayer(PlayerController selectedPlayer)
    {
        player = selectedPlayer;
    }

    void Update()
    {
        bombText.text = " " + player.bombs.ToString();
    }
}
