/*
 * Powerup asset that passes amount to increaseSpeed on the target's PlayerController, where the
 * actual change is made.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/SpeedBuff")]
public class SpeedBuff : PowerupEffect
{
    public float amount = 1.5f;

    public override void Apply(GameObject target)
    {
        target.GetComponent<PlayerController>().increaseSpeed(amount);
    }
}
