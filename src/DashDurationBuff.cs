/*
 * Powerup asset that passes amount to increaseDashDuration on the target's PlayerController, where
 * the actual change is made.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/DashDurationBuff")]
public class DashDurationBuff : PowerupEffect
{
    public float amount = 1.3f;

    public override void Apply(GameObject target)
    {
        target.GetComponent<PlayerController>().increaseDashDuration(amount);
    }
}
