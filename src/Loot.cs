/*
 * Data asset describing one possible drop: its sprite, name, description, percent drop chance and
 * prefab. LootBag, Shop and ShopItem read it.
 */
using UnityEngine;

[CreateAssetMenu]
public class Loot : ScriptableObject
{
    public Sprite lootSprite;
    public string lootName;
    public string lootDescription;
    /// <summary>
    /// Compared against a roll from 1 to 100 in LootBag, so a value of 100 or more always qualifies
    /// and 0 or less never does.
    /// </summary>
    public int dropChance;
    public GameObject lootPrefab;

    public Loot(string lootName, string lootdesc, int dropChance)
    {
        this.lootName = lootName;
        this.lootDescription = lootdesc;
        this.dropChance = dropChance;
    }
}
