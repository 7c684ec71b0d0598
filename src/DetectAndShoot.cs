/*
 * Makes a stationary enemy fire a volley from every spawn point whenever the player is close
 * enough and the cooldown has passed. A coroutine started in Start polls each frame for the
 * Player-tagged object, and Update does nothing until it is found. Each shot hands
 * GenericProjectile the matching entry of bulletDirections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetectAndShoot : MonoBehaviour
{
    public float fireRate = 1f;
    public float lineOfSight;
    public float shootingRange;
    private float nextFireTime;


    public GameObject bullet;
    public Transform[] bulletSpawns; // Array para almacenar múltiples puntos de spawn
    public Vector2[] bulletDirections; // Array de direcciones correspondientes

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

        // Both radii must hold, so the smaller one decides: with lineOfSight 8 and shootingRange 5
        // it fires only within 5. nextFireTime starts at 0, so the first volley is immediate, then
        // one every fireRate seconds.
        if (distance <= lineOfSight && distance <= shootingRange && nextFireTime < Time.time)
        {
            ShootFromAllSpawns();
            nextFireTime = Time.time + fireRate;
        }

    }

    void ShootFromAllSpawns()
    {
        for (int i = 0; i < bulletSpawns.Length; i++)
        {
            if (bulletSpawns[i] != null)
            {
                GameObject bulletObj = Instantiate(bullet, bulletSpawns[i].position, bulletSpawns[i].rotation);
                GenericProjectile projectile = bulletObj.GetComponent<GenericProjectile>();
                if (projectile != null)
                {
                    // Assigned right after Instantiate and before the projectile's Start runs, so
                    // LaunchProjectile sees it; bulletDirections must be at least as long as
                    // bulletSpawns.
                    projectile.Direction = bulletDirections[i].normalized; // Normaliza y asegura dirección
                }

                

            }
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
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, shootingRange);
    }

}
