/*
 * Steers a bullet toward the player's current position every frame, so it follows them as they
 * move. Any collision destroys it, after damaging a PlayerHealth, and otherwise it is destroyed
 * after destroyTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomingBullet : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private int bulletDamage = 10;
    [SerializeField] private float destroyTime = 5f;

    private Transform player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        Physics2D.IgnoreLayerCollision(6, 7);
        Physics2D.IgnoreLayerCollision(7, 7);
        StartCoroutine(DestroyProjectile());
    }
    void Update()
    {
        // MoveTowards caps each step at speed × deltaTime, so the bullet never overshoots the
        // player.
        transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
    }

    private IEnumerator DestroyProjectile()
    {
        yield return new WaitForSeconds(destroyTime);
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.TryGetComponent<PlayerHealth>(out PlayerHealth playerHealth))
        {
            playerHealth.TakeDamage(bulletDamage);

        }
        Destroy(gameObject);

    }

    
}
