/*
 * Replaces a UI image's sprite with the sprite passed to SetPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerImage : MonoBehaviour
{
    public Image playerImage;

    public void SetPlayer(Sprite playerSprite)
    {
        playerImage.sprite = playerSprite;
    }
}
