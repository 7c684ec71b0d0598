/*
 * Stores each sprite passed to AddItem in a list, in call order, keeping duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public List<Sprite> collectedItems = new List<Sprite>();

    public void AddItem(Sprite item)
    {
        collectedItems.Add(item);
    }
}
