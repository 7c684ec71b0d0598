using UnityEngine;

public class Shop : MonoBehaviour
{
    public Transform[] spawnPoints;  // Puntos donde aparecerán los objetos
    public GameObject shopItemPrefab; // Prefab de objeto en la tienda
    public Loot[] availableLoot; // Lista de objetos disponibles en la tienda

    private bool[] usedItems; // Lista para controlar los objetos usados
    private bool itemsGenerated = false; // Controla si los objetos ya han sido generados

    void OnEnable()
    {
        if (!itemsGenerated)
        {
            usedItems = new bool[availableLoot.Length];
            GenerateShopItems(); // Genera los objetos solo la primera vez
            itemsGenerated = true;
        }

    }

    void GenerateShopItems()
    {
        int itemCount = Mathf.Min(spawnPoints.Length, 3);

        for (int i = 0; i < itemCount; i++)
        {
            Transform spawnPoint = spawnPoints[i];

            // Seleccionar un loot único
            Loot selectedLoot = GetUniqueItem();
            int price = Random.Range(5, 20); // Precio aleatorio

            // Instanciar el prefab
            GameObject itemInstance = Instantiate(shopItemPrefab, spawnPoint.position, Quaternion.identity);

            // Configurar el objeto en la tienda
            ShopItem shopItem = itemInstance.GetComponent<ShopItem>();
            if (shopItem != null)
            {
                shopItem.Configure(selectedLoot, price);
            }

            // Convertir el objeto en hijo del spawnPoint manteniendo su posición global
            itemInstance.transform.SetParent(spawnPoint, true);
        }
    }

    Loot GetUniqueItem()
    {
        if (usedItems.Length == 0 || AllItemsUsed()) return null;

        int randomIndex;
        do
        {
            randomIndex = Random.Range(0, availableLoot.Length);
        } while (usedItems[randomIndex]); // Asegurar que no se repita

        Loot selectedLoot = availableLoot[randomIndex];
        usedItems[randomIndex] = true; // Marcar el ítem como usado

        return selectedLoot;
    }

    bool AllItemsUsed()
    {
        foreach (bool used in usedItems)
        {
            if (!used) return false;
        }
        return true;
    }
}
