/*
 * World pickup that, when the player touches it, shows the effect's name and description, records
 * its sprite in the player's inventory, applies its PowerupEffect and destroys itself. Any of
 * these steps is skipped when its message manager, inventory or effect is missing.
 */
using UnityEngine;

public class Powerup : MonoBehaviour
{
    public PowerupEffect powerupEffect;
    public Sprite powerupSprite;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            MessageManager messageManager = Object.FindObjectOfType<MessageManager>();
            if (messageManager != null && powerupEffect != null)
            {
                messageManager.ShowItemMessage(powerupEffect.powerupName, powerupEffect.powerupDescription);
            }

            Inventory playerInventory = collision.GetComponent<Inventory>();
            // Effects named Heal or Shield are still applied but are not added to the inventory.
            if (playerInventory != null && powerupEffect != null && powerupEffect.powerupName != "Heal" && powerupEffect.powerupName != "Shield")
            {
                playerInventory.AddItem(powerupSprite);
            }
            if (powerupEffect != null)
            {
                powerupEffect.Apply(collision.gameObject);
            }
            // The pickup is destroyed even when no effect is assigned, so any contact with the
            // player uses it up.
            Destroy(gameObject);
        }
    }
}
