/*
 * Powerup asset that passes amount to the target's PlayerHealth.HealthBuff; unlike HealthBuff, it
 * does not check current health.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/HealthPowerup")]
public class HealthPowerup : PowerupEffect
{
    public int amount = 25;

    public override void Apply(GameObject target)
    {
        target.GetComponent<PlayerHealth>().HealthBuff(amount);
    }
}
