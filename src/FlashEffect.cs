using UnityEngine;

/// <summary>
/// Efecto, el cual cambia temporalmente el material de un SpriteRenderer
/// </summary>
public class FlashEffect : MonoBehaviour
{
    [SerializeField, Tooltip("Duration of the flash")]
    private float duration;
    
    public SpriteRenderer spriteRenderer;

    private Material originalMaterial;  // to store the original material
    private Coroutine flashRoutine;     // to reference the current coroutine

    private void Start()
    {
        // Cache the original material
        originalMaterial = spriteRenderer.material;
    }

    /// <summary>
    /// Corrutina en la que se cambia el material del sprite por uno temporal en "material". Cuando
    /// ha transcurrido el tiempo de "duration" se vuelve a cambiar al material original.
    /// </summary>
    /// <param name="material">Material</param>
    /// <returns></returns>
    private System.Collections.IEnumerator FlashRoutine(Material material)
    {
        // Set the new material
        spriteRenderer.material = material;

        // Wait for the flash duration
        yield return new WaitForSeconds(duration);

        // Restore the original material
        spriteRenderer.material = originalMaterial;

        // Clear the reference to the coroutine
        flashRoutine = null;
    }
    
    /// <summary>
    /// Cambia el material
    /// </summary>
    /// <param name="material">Material</param>
    public void Flash(Material material)
    {
        // If a flash is already happening, stop it
        if (flashRoutine != null)
        {
            StopCoroutine(flashRoutine);
        }

        // Start the flash routine
        flashRoutine = StartCoroutine(FlashRoutine(material));
    }
}
