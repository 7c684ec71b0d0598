/*
 * Powerup asset that scales the player's bomb radius multiplier and plays a pickup sound, or only
 * logs a warning when the target has no PlayerController.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/BombRadiusBuff")]
public class BombRadiusBuff : PowerupEffect
{
    public float amount = 1.15f;
    public AudioClip powerupSfx;

    public override void Apply(GameObject target)
    {
        PlayerController controller = target.GetComponent<PlayerController>();
        if (controller != null)
        {
            // Effects compound: with amount 1.15, two pickups raise the multiplier to 1.3225 times
            // its starting value.
            controller.bombRadiusMultiplier *= amount;
            SoundManager.instance.PlaySingle(powerupSfx);
        }
        else
        {
            Debug.LogWarning("El target no tiene un PlayerController.");
        }
    }
}
