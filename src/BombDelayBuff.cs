/*
 * Powerup asset that scales the player's bomb delay multiplier and plays a pickup sound, or only
 * logs a warning when the target has no PlayerController.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/BombDelayBuff")]
public class BombDelayBuff : PowerupEffect
{
    public float amount = 0.8f;
    public AudioClip powerupSfx;

    public override void Apply(GameObject target)
    {
        PlayerController controller = target.GetComponent<PlayerController>();
        if (controller != null)
        {
            // Effects compound: with amount 0.8, two pickups leave the multiplier at 0.64 of its
            // starting value.
            controller.bombDelayMultiplier *= amount;
            SoundManager.instance.PlaySingle(powerupSfx);
        }
        else
        {
            Debug.LogWarning("El target no tiene un PlayerController.");
        }
    }
}
