/*
 * Chases the player while they are inside lineOfSight but farther than shootingRange. Once within
 * shootingRange it fires a bullet prefab from bulletParent's position, throttled by fireRate. The
 * player's Transform comes from a per-frame tag search in a coroutine, and until it is found
 * Update returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public float speed;
    public float lineOfSight;
    public float shootingRange;
    public float fireRate = 1f;
    private float nextFireTime;

    public GameObject bullet;
    public Transform bulletParent;

    private Transform playerT;
    private Animator animator;

    void Start()
    {
        StartCoroutine(FindPlayer());
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (playerT == null)
        {
            return;
        }

        float distance = Vector2.Distance(playerT.position, transform.position);

        // With lineOfSight 6 and shootingRange 3: at distance 4 the enemy moves speed units per
        // second toward the player, at 2 it shoots at most once every fireRate seconds, and beyond
        // 6 it does nothing.
        if (distance < lineOfSight && distance > shootingRange)
        {
            transform.position = Vector2.MoveTowards(transform.position, playerT.position, speed * Time.deltaTime);
            animator.SetFloat("Horizontal", playerT.position.x - transform.position.x);
            animator.SetFloat("Vertical", playerT.position.y - transform.position.y);
            animator.SetFloat("Speed", speed);
        }
        else if (distance <= shootingRange && nextFireTime < Time.time)
        {
            // The bullet spawns with identity rotation, so its prefab decides how it travels.
            Instantiate(bullet, bulletParent.transform.position, Quaternion.identity);
            nextFireTime = Time.time + fireRate;
            animator.SetFloat("Speed", 0);
        }
        
    }

    private IEnumerator FindPlayer()
    {
        // Esperar hasta que el objeto con la etiqueta "Player" esté disponible
        while (playerT == null)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                playerT = player.transform;
            }
            yield return null; // Espera un frame y vuelve a buscar
        }
    }

    // Dibuja en el editor el rango de detección y disparo del enemigo
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, lineOfSight);
        Gizmos.DrawWireSphere(transform.position, shootingRange);
    }

}
