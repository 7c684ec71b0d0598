/*
 * Powerup asset that grants amount of defense when the target's defense is below its maximum;
 * otherwise applying it has no effect.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/ShieldBuff")]
public class ShieldBuff : PowerupEffect
{
    public int amount = 20;

    public override void Apply(GameObject target)
    {
        if (target.GetComponent<PlayerHealth>().currentDefense < target.GetComponent<PlayerHealth>().maxDefense)
        {
            target.GetComponent<PlayerHealth>().GainDefense(amount);
        }
    }
}
