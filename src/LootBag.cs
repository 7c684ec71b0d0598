/*
 * Chooses and spawns loot from a list of drop chances when an enemy dies or a chest opens. Both
 * paths roll a single number from 1 to 100 and keep every item whose dropChance is at least that
 * roll. The single-drop path picks one of the qualifying items at random. The multiple-drop path
 * shuffles them, caps them at maxItemsToDrop and spaces them out. Spawned objects use the item's
 * own prefab or a fallback, and are parented under the current room's scene object when one is
 * found.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LootBag : MonoBehaviour
{
    public List<Loot> lootList = new List<Loot>();
    public int maxItemsToDrop = 3;
    public GameObject droppedItemPrefab;

    Loot GetDroppedItem()
    {
        // One roll is shared by all items: with a roll of 40, items at 50 and 100 qualify but an
        // item at 30 does not.
        int randomNumber = Random.Range(1, 101);
        List<Loot> possibleItems = new List<Loot>();
        foreach (Loot item in lootList)
        {
            if (randomNumber <= item.dropChance)
            {
                possibleItems.Add(item);
            }
        }

        if (possibleItems.Count > 0)
        {
            // Every qualifying item is equally likely to be picked, regardless of how high its
            // dropChance is.
            return possibleItems[Random.Range(0, possibleItems.Count)];
        }

        Debug.Log("No loot dropped");
        // Null means nothing dropped, and InstantiateLoot then spawns nothing.
        return null;
    }

    public void InstantiateLoot(Vector3 spawnPosition)
    {
        Loot droppedItem = GetDroppedItem();
        int roomNumber = PlayerController.CurrentRoom.RoomNumber;
        // The room's scene object is looked up by name, which is its room number as text.
        GameObject sceneRoom = GameObject.Find(roomNumber.ToString());
        if (droppedItem != null)
        {
            // An item's own prefab takes priority; droppedItemPrefab is the generic fallback.
            GameObject loot = Instantiate(droppedItem.lootPrefab != null ? droppedItem.lootPrefab : droppedItemPrefab, spawnPosition, Quaternion.identity);

            // The sprite is swapped only when both a renderer and a loot sprite exist; otherwise
            // the prefab keeps its own sprite.
            if (loot.GetComponent<SpriteRenderer>() != null && droppedItem.lootSprite != null)
            {
                loot.GetComponent<SpriteRenderer>().sprite = droppedItem.lootSprite;
            }

            if (sceneRoom != null)
            {
                // Parenting under the room means that deactivating the room object also hides this
                // loot.
                loot.transform.SetParent(sceneRoom.transform);
            }
        }
    }
    List<Loot> GetDroppedItems()
    {
        List<Loot> droppedItems = new List<Loot>();
        int randomNumber = Random.Range(1, 101);

        foreach (Loot item in lootList)
        {
            if (randomNumber <= item.dropChance)
            {
                droppedItems.Add(item);
            }
        }

        Debug.Log("total Dropped items: " + droppedItems.Count);

        if (droppedItems.Count > 1)
        {
            // Shuffles by sorting on a new random key for each item, so the cap below keeps a
            // random subset.
            droppedItems = droppedItems.OrderBy(x => Random.value).ToList();
        }

        if (droppedItems.Count > maxItemsToDrop)
        {
            // With 5 qualifying items and the default cap of 3, the first three after the shuffle
            // are kept.
            droppedItems = droppedItems.GetRange(0, maxItemsToDrop);
        }

        if (droppedItems.Count > 0)
        {
            return droppedItems;
        }

        Debug.Log("No loot dropped");
        // Returns null instead of an empty list; InstantiateMultipleLoot checks for null before
        // spawning.
        return null;
    }

    public void InstantiateMultipleLoot(Vector3 spawnPosition)
    {
        List<Loot> droppedItems = GetDroppedItems();
        int roomNumber = PlayerController.CurrentRoom.RoomNumber;
        GameObject sceneRoom = GameObject.Find(roomNumber.ToString());
        if (droppedItems != null)
        {
            foreach (Loot item in droppedItems)
            {
                GameObject loot = Instantiate(item.lootPrefab != null ? item.lootPrefab : droppedItemPrefab, spawnPosition, Quaternion.identity);

                if (loot.GetComponent<SpriteRenderer>() != null && item.lootSprite != null)
                {
                    loot.GetComponent<SpriteRenderer>().sprite = item.lootSprite;
                }

                // Each following item spawns 0.5 units further to the right so the drops do not
                // overlap.
                spawnPosition += new Vector3(0.5f, 0, 0);

                if (sceneRoom != null)
                {
                    loot.transform.SetParent(sceneRoom.transform);
                }
            }
        }
    }
}
