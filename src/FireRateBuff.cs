/*
 * Powerup asset that passes amount to increaseFireRate on the first PlayerWeapon1 found on the
 * target or its children.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/FireRateBuff")]
public class FireRateBuff : PowerupEffect
{
    public float amount = 0.8f;

    public override void Apply(GameObject target)
    {
        target.GetComponentInChildren<PlayerWeapon1>().increaseFireRate(amount);
    }
}
