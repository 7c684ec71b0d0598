/*
 * Moves a bullet in a straight line by recomputing its position each frame from the spawn point,
 * the elapsed time and its current right axis. It destroys the bullet after bulletLife seconds or
 * on any collision, damaging the player first if hit.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour
{
    [SerializeField] public float speed;
    [SerializeField] public int bulletDamage = 10;
    [SerializeField] public float bulletLife = 2f;
    public float rotation;

    private Vector2 spawnPoint;       // Punto de spawn de la bala
    private float timer;               // Tiempo de vida de la bala

    void Start()
    {
        // Al inicio de la bala, se guarda el punto de origen (spawn)
        spawnPoint = new Vector2(transform.position.x, transform.position.y);
    }

    void Update()
    {
        if (timer > bulletLife)
        {
            Destroy(gameObject);
        }
        timer += Time.deltaTime;

        transform.position = LaunchProjectile(timer);
    }

    Vector2 LaunchProjectile(float timer)
    {

        // The position is closed-form: with speed 5 and right axis (0, 1), the bullet sits 2 units
        // above the spawn point after 0.4 s. Rotating the bullet later moves its whole path at
        // once.
        float x = (timer * speed * transform.right.x);

        float y = (timer * speed * transform.right.y);

        Vector2 projectileMotion = new Vector2(x + spawnPoint.x, y + spawnPoint.y);

        return projectileMotion;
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
