/*
 * Powerup asset that passes amount to the target's PlayerHealth.DefenseBuff, without checking
 * current defense.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/ShieldPowerup")]
public class ShieldPowerup : PowerupEffect
{
    public int amount = 25;

    public override void Apply(GameObject target)
    {
        target.GetComponent<PlayerHealth>().DefenseBuff(amount);
    }
}
