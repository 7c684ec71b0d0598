/*
 * Powerup asset that passes amount to increaseDamage on the first PlayerWeapon1 found on the
 * target or its children.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/DamageBuff")]
public class DamageBuff : PowerupEffect
{
    public float amount = 1.15f;

    public override void Apply(GameObject target)
    {
        target.GetComponentInChildren<PlayerWeapon1>().increaseDamage(amount);
    }
}
