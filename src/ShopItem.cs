/*
 * Item for sale that Shop sets up through Configure, which copies the loot's prefab, name and
 * sprite along with a price. Entering its trigger shows the name, the price and a buy prompt.
 * Pressing F while the player is in range takes the coins and spawns the prefab if the player can
 * afford it; otherwise it shows a message and plays a sound. Leaving the trigger hides the
 * messages.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public GameObject lootPrefab;
    public int price;
    private string itemName;
    /// <summary>
    /// Toggled by the trigger callbacks and read in Update to allow purchases only while the player
    /// is in range.
    /// </summary>
    private bool isPlayerNearby = false;

    //Sound effects
    public AudioClip buySfx;
    public AudioClip noCoinsSfx;

    public void Configure(Loot loot, int price)
    {
        // A null loot, which Shop passes once it runs out of unique items, leaves both the prefab
        // and the name null.
        this.lootPrefab = loot != null ? loot.lootPrefab : null;
        this.price = price;
        this.itemName = loot != null ? loot.lootName : null;

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (loot != null && spriteRenderer != null)
        {
            spriteRenderer.sprite = loot.lootSprite;
        }
    }

    private void Update()
    {
        if (isPlayerNearby && Input.GetKeyDown(KeyCode.F))
        {
            PlayerController player = Object.FindObjectOfType<PlayerController>();
            MessageManager messageManager = Object.FindObjectOfType<MessageManager>();

            // Having exactly the price is enough: 10 coins buys an item priced at 10 and leaves 0.
            if (player != null && player.coins >= price)
            {
                player.coins -= price;
                // The bought prefab spawns where this shop item stood, after which the shop item
                // removes itself.
                Instantiate(lootPrefab, transform.position, Quaternion.identity);
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so the sound still plays from this
                // call.
                SoundManager.instance.PlaySingle(buySfx);
            }
            else
            {
                if (messageManager != null)
                {
                    string message = "Not enough coins to buy this item";
                    messageManager.ShowInteractionMessage(message);
                    messageManager.HideCurrentMessageAfterDelay();
                }
                SoundManager.instance.PlaySingle(noCoinsSfx);
                Debug.Log("No tienes suficientes monedas");
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            isPlayerNearby = true;
            MessageManager messageManager = Object.FindObjectOfType<MessageManager>();
            if (messageManager != null)
            {
                // The message shows the item name, its price and the F prompt on three separate
                // lines.
                string message = $"{itemName} \n Price: {price} coins \n Press F to buy";
                messageManager.ShowInteractionMessage(message);
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            isPlayerNearby = false;
            MessageManager messageManager = Object.FindObjectOfType<MessageManager>();
            if (messageManager != null)
            {
                messageManager.HideAllMessages();
            }
        }
    }
}
