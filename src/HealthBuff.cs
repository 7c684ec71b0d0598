/*
 * Powerup asset that heals the target by amount when its current health is below the maximum; at
 * full health, applying it does nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/HealthBuff")]
public class HealthBuff : PowerupEffect
{
    public int amount = 20;

    public override void Apply(GameObject target)
    {
        if (target.GetComponent<PlayerHealth>().currentHealth <  target.GetComponent<PlayerHealth>().maxHealth)
        {
            target.GetComponent<PlayerHealth>().Heal(amount);
        }
    }
}
