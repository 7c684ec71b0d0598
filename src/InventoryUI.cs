/*
 * Rebuilds an inventory panel with one prefab per sprite the player has collected. At first the
 * Inventory reference is any Inventory in the scene. It is replaced by the Player-tagged object's
 * Inventory once that object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryUI : MonoBehaviour
{
    public GameObject itemPrefab;
    public Transform contentPanel;
    private Inventory playerInventory;

    void Awake()
    {
        playerInventory = FindObjectOfType<Inventory>();
    }

    void Start()
    {
        StartCoroutine(WaitForInitialization());
    }

    private System.Collections.IEnumerator WaitForInitialization()
    {
        GameObject player = null;

        while (player == null)
        {
            player = GameObject.FindWithTag("Player");
            yield return null;
        }

        playerInventory = player.GetComponent<Inventory>();
    }

    /// <summary>
    /// PauseMenu calls this on every pause. Old entries are cleared first so the panel never shows
    /// duplicates, and Destroy only removes children at the end of the frame.
    /// </summary>
    public void UpdateInventoryUI()
    {
        foreach (Transform item in contentPanel)
        {
            Destroy(item.gameObject);
        }

        foreach (Sprite item in playerInventory.collectedItems)
        {
            GameObject itemGO = Instantiate(itemPrefab, contentPanel);
            itemGO.GetComponent<Image>().sprite = item;
        }
    }
}
