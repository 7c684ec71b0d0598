using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour {
    private Rigidbody2D rigidbody;
    
    public float speed = 3.0f;
    public float bulletDamage = 20f;      // Damage to deal
    public float lifetime = 3f;         // Time before being destroyed
    public string name;


    [Header("Piercing options")]
    public bool isPiercing;

    // Bullet behavior 
    private HashSet<GameObject> damagedEnemies = new HashSet<GameObject>(); // Prevents being damaged multiple times by the same enemy

    // Rocket behavior
    [Header("Rocket options")]
    public float explosionRadius = 0.5f;
    public float explosionEffectDuration = 0.5f;
    public GameObject explosionEffectPrefab;
    public AudioClip explosionSfx;

    // Start is called before the first frame update
    private void Start() {
        rigidbody = GetComponent<Rigidbody2D>();
        // Enemy bullets avoid colliding with the player
        Physics2D.IgnoreLayerCollision(7, 9);
        
        // If the bullet is piercing, start the coroutine to destroy it after the lifetime has passed
        if (isPiercing) {
            StartCoroutine(DestroyAfterTime(lifetime));
        }
    }

    // On the Collision part check if the bullet has collided with the enemy and deal damage, on the other case,
    // apply the behaviors.
    // If it collides with a non-piercing object, destroy the bullet.
    // If the name is Rocket, explode when it collides with any object 
    private void OnTriggerEnter2D(Collider2D collision) {
        EnemyHealth enemyHealth;
        BossHealth bossHealth;

        if (collision.gameObject.TryGetComponent<EnemyHealth>(out enemyHealth)) {
            if (!damagedEnemies.Contains(collision.gameObject)) {
                damagedEnemies.Add(collision.gameObject);

                if (name == "Rocket") {
                    Explode();
                }
                else {
                    enemyHealth.TakeDamage(bulletDamage);
                }
                
            }
        }
        else if (collision.gameObject.TryGetComponent<BossHealth>(out bossHealth)) {
            if (!damagedEnemies.Contains(collision.gameObject)) {
                damagedEnemies.Add(collision.gameObject);

                if (name == "Rocket") {
                    Explode();
                }
                else {
                    bossHealth.TakeDamage(bulletDamage);
                }
                
            }
        }
        else if (name == "Rocket") {
            Explosion();
        }

        if (!isPiercing) {
            Destroy(gameObject);
        }
    }

    private void Explode() {
        Explosion();
        // Create a circle collider at the bullet's position
        Collider2D[] collidersInRange = Physics2D.OverlapCircleAll(transform.position, explosionRadius);

        foreach (Collider2D col in collidersInRange) {
            EnemyHealth enemyHealth;
            BossHealth bossHealth;
            
            if (col.TryGetComponent<EnemyHealth>(out enemyHealth)) {
                enemyHealth.TakeDamage(bulletDamage);
            }
            else if (col.TryGetComponent<BossHealth>(out bossHealth)) {
                bossHealth.TakeDamage(bulletDamage);
            }
        }
    }

    public void Explosion() {
        GameObject explosionEffect = Instantiate(explosionEffectPrefab, transform.position, Quaternion.identity);
        explosionEffect.transform.localScale = new Vector3(explosionRadius, explosionRadius, 1f);

        Animator animator = explosionEffect.GetComponent<Animator>();
        animator.SetTrigger("Explode");

        // Play explosion Sfx
        SoundManager.instance.RandomizeSfx(explosionSfx);

        Destroy(explosionEffect, explosionEffectDuration);
    }

    private System.Collections.IEnumerator DestroyAfterTime(float time) {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }

    private void FixedUpdate() {
        rigidbody.MovePosition(transform.position + transform.right * speed * Time.fixedDeltaTime);
    }

    private void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, explosionRadius);
    }
}
