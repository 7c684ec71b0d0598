/*
 * Chest that opens once when the player enters its trigger: it plays an Open animation if it has
 * an Animator, spawns multiple loot from its LootBag at an offset position, then disables its
 * collider.
 */
using UnityEngine;

public class LootChest : MonoBehaviour
{
    public Vector3 lootSpawnOffset;
    /// <summary>
    /// Blocks a second opening from repeated trigger events that arrive before the collider is
    /// disabled.
    /// </summary>
    private bool isOpened;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !isOpened)
        {
            OpenChest();
        }
    }

    void OpenChest()
    {
        isOpened = true;
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("Open");
        }

        Vector3 spawnPosition = transform.position + lootSpawnOffset;
        GetComponent<LootBag>().InstantiateMultipleLoot(spawnPosition);

        GetComponent<Collider2D>().enabled = false;
    }
}
