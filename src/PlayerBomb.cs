using UnityEngine;

public class PlayerBomb : MonoBehaviour
{
    public GameObject explosionEffectPrefab;
    public float explosionRadius = 5f;          // Area affected by the explosion
    public float delay = 2f;                    // Time before detonation
    public string enemyProjectileLayer = "EnemyBullets";    // Layer that will be destroyed 
    public float explosionEffectDuration = 1f;

    [Header("Sound effects")]
    public AudioClip explosionSfx;
    public AudioClip powerupSfx;

    private void Start()
    {
        // Detonate after {delay} seconds
        Invoke("Activate", delay);
    }

    public void Activate()
    {
        // Instantiate and play explosion effect
        GameObject explosionEffect = Instantiate(explosionEffectPrefab, transform.position, Quaternion.identity);
        explosionEffect.transform.localScale = new Vector3(explosionRadius * 0.8f, explosionRadius * 0.8f, 1f);

        Animator animator = explosionEffect.GetComponent<Animator>();
        animator.SetTrigger("Explode");

        // Play explosion Sfx
        SoundManager.instance.RandomizeSfx(explosionSfx);

        // Destroy explosion effect after the effect duration
        Destroy(explosionEffect, explosionEffectDuration);

        // Detect enemy bullets within the explosion radius using OverlapCircle
        Collider2D[] objectsInRange = Physics2D.OverlapCircleAll(transform.position, explosionRadius, LayerMask.GetMask(enemyProjectileLayer));

        foreach (Collider2D col in objectsInRange)
        {
            // Check if the object is an enemy's bullet using Tagging
            if (col.CompareTag("Enemy Bullet"))
            {
                Destroy(col.gameObject);         // Destroy the bullet
            }
        }

        Destroy(gameObject);                // Destroy the bomb
    }

    // Depuración de la esfera en el editor
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, explosionRadius);
    }

    // Function to increase the explosion radius
    public void increaseRadius(float amount) {
        explosionRadius *= amount;
        Debug.Log("Explosion radius increased to " + explosionRadius);
    }

    // Function to reduce the explosion delay
    public void reduceDelay(float amount)
    {
        delay *= amount;
        Debug.Log("Delay reduced to " + delay);
    }
}
