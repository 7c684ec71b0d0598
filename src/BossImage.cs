using UnityEngine;
using UnityEngine.UI; // Necesario para usar componentes UI de Unity

public class BossImage : MonoBehaviour
{
    // Referencia al componente Image en el Canvas
    public Image bossImage;

    // Método para cambiar el Sprite del Canvas
    public void SetBoss(Sprite bossSprite)
    {
        bossImage.sprite = bossSprite; // Asignar el nuevo Sprite al componente Image
    }

    // Método para cambiar el Sprite desde un GameObject
    public void SetBossFromObject(GameObject bossObject)
    {
        if (bossObject != null)
        {
            // Obtener el SpriteRenderer del GameObject
            SpriteRenderer spriteRenderer = bossObject.GetComponent<SpriteRenderer>();

            if (spriteRenderer != null)
            {
                // Asignar el Sprite del SpriteRenderer al componente Image
                SetBoss(spriteRenderer.sprite);
            }
            else
            {
                Debug.LogError("SpriteRenderer not found on the boss object.");
            }
        }
        else
        {
            Debug.LogError("Boss object is null.");
        }
    }
}
