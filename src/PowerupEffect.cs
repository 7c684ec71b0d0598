/*
 * Base class for powerup assets: it holds a name and description used in pickup messages, and each
 * subclass implements Apply on the target.
 */
using UnityEngine;

public abstract class PowerupEffect : ScriptableObject
{
    public string powerupName;
    public string powerupDescription;
    public abstract void Apply(GameObject target);
}
