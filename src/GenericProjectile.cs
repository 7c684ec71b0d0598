/*
 * Launches a physics-driven projectile once in Start along Direction at speed units per second and
 * removes it after bulletLife seconds. Any collision destroys it, after damaging a PlayerHealth if
 * one is present. DetectAndShoot sets Direction right after instantiation, before Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenericProjectile : MonoBehaviour
{
    [SerializeField] public float speed;
    [SerializeField] private int bulletDamage = 10;
    [SerializeField] public float bulletLife = 2f;
    public Vector2 Direction { get; set; } // Dirección configurable desde el spawner

    private Transform player;
    private Rigidbody2D rb;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = GetComponent<Rigidbody2D>();
        Physics2D.IgnoreLayerCollision(6, 7);
        LaunchProjectile();
    }

    void LaunchProjectile()
    {
        if (Direction == Vector2.zero)
        {
            Debug.LogWarning("La dirección no fue asignada. Usando Vector2.right por defecto.");
            Direction = Vector2.right;
        }

        // **Normaliza la dirección antes de usarla**
        Direction = Direction.normalized;


        // Normalizing first makes speed the real velocity whatever length was assigned: (3, 4)
        // becomes (0.6, 0.8), so speed 10 gives (6, 8). An unset zero vector falls back to right.
        rb.velocity = Direction * speed;
        StartCoroutine(DestroyProjectile());
    }

    private IEnumerator DestroyProjectile()
    {
        yield return new WaitForSeconds(bulletLife);
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.TryGetComponent<PlayerHealth>(out PlayerHealth playerHealth))
        {
            playerHealth.TakeDamage(bulletDamage);

        }
        if (collision.gameObject.CompareTag("Wall"))
        {
            Destroy(gameObject);
        }
        Destroy(gameObject);

    }
}
