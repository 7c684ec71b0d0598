/*
 * Powerup asset that passes amount to reduceDashCooldown on the target's PlayerController, where
 * the actual change is made.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/DashCooldownBuff")]
public class DashCooldownBuff : PowerupEffect
{
    public float amount = 0.75f;

    public override void Apply(GameObject target)
    {
        target.GetComponent<PlayerController>().reduceDashCooldown(amount);
    }
}
