using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Powerups/SpeedBuff")]
public class SpeedBuff : PowerupEffect
{
    public float amount = 1.5f;

    public override void Apply(GameObject target)
    {
        target.GetComponent<PlayerController>().increaseSpeed(amount);
    }
}
