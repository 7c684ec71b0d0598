/*
 * Asset created from the Create menu that holds a weapon's prefab, sprite, name and base stats.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Weapons", fileName = "NewWeapon")]
public class Weapons : ScriptableObject
{

    public GameObject playableWeapon;
    public Sprite image;
    public string name;

    public float damage;
    public float fireRate;
    public float bulletSpeed;

}
