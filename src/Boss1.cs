using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss1 : MonoBehaviour
{
    [SerializeField] private Animator animator;

    private Vector3 initialPosition;

    public float moveSpeed = 2f;
    public float moveAmplitudeX = 3f;
    public float moveAmplitudeY = 2f;
    public float durationOfAttack1 = 5f; // duración del ataque 1
    public float durationOfAttack2 = 7f; // duración del ataque 2
    public float durationOfAttack3 = 4f; // duración del ataque 3
    public float timeBetweenAttacks = 2f; // tiempo entre el final de un ataque y el inicio del siguiente

    public BossBulletSpawner[] allSpawners;

    public BossBulletSpawner[] spawnersAttack1;

    public BossBulletSpawner[] spawnersAttack2;

    public BossBulletSpawner[] spawnersAttack3;

    [Header("Angles, firing rates, bullet type and spawner (Attack 1)")]
    public float[] newAngles1;
    public float[] newRates1;
    public BossBulletSpawner.SpawnerType[] newSpawnerTypes1;
    public GameObject[] newBullets1;

    [Header("Angles, firing rates, bullet type and spawner (Attack 2)")]
    public float[] newAngles2;
    public float[] newRates2;
    public BossBulletSpawner.SpawnerType[] newSpawnerTypes2;
    public GameObject[] newBullets2;

    [Header("Angles, firing rates, bullet type and spawner (Attack 3)")]
    public float[] newAngles3;
    public float[] newRates3;
    public BossBulletSpawner.SpawnerType[] newSpawnerTypes3;
    public GameObject[] newBullets3;

    void Start()
    {
        initialPosition = transform.position;
        // Desactivar todos los spawners al inicio
        ActivateSpawners(allSpawners, false);
        StartCoroutine(AttackSequence());
    }

    IEnumerator AttackSequence()
    {
        yield return new WaitForSeconds(2f); // Esperar 2 segundos al inicio

        while (true)
        {
            yield return StartCoroutine(Attack1());
            yield return new WaitForSeconds(timeBetweenAttacks);

            yield return StartCoroutine(Attack2());
            yield return new WaitForSeconds(timeBetweenAttacks);

            yield return StartCoroutine(Attack3());
            yield return new WaitForSeconds(timeBetweenAttacks);
        }
    }

    IEnumerator Attack1()
    {
        Debug.Log("Ataque 1 iniciado");

        // Activar spawners específicos de Attack 1
        ActivateSpawners(spawnersAttack1, true);

        // Guardar los valores originales y aplicar los de Attack 1
        BossBulletSpawner.SpawnerType[] originalTypes = new BossBulletSpawner.SpawnerType[spawnersAttack1.Length];
        float[] originalRates = new float[spawnersAttack1.Length];
        GameObject[] originalBullets = new GameObject[spawnersAttack1.Length];
        SetSpawnerValues(spawnersAttack1, newSpawnerTypes1, newRates1, newBullets1, newAngles1, originalTypes, originalRates, originalBullets);

        yield return new WaitForSeconds(durationOfAttack1);

        RestoreSpawnerValues(spawnersAttack1, originalTypes, originalRates, originalBullets);
        ActivateSpawners(spawnersAttack1, false);

        Debug.Log("Ataque 1 terminado");
    }

    IEnumerator Attack2()
    {
        Debug.Log("Ataque 2 iniciado");

        // Activar spawners específicos de Attack 2
        ActivateSpawners(spawnersAttack2, true);

        // Arrays para guardar los valores originales
        BossBulletSpawner.SpawnerType[] originalTypes = new BossBulletSpawner.SpawnerType[spawnersAttack2.Length];
        float[] originalRates = new float[spawnersAttack2.Length];
        GameObject[] originalBullets = new GameObject[spawnersAttack2.Length];

        // Guardar y cambiar los valores de firingRate y bullet 
        SetSpawnerValues(spawnersAttack2, newSpawnerTypes2, newRates2, newBullets2, newAngles2, originalTypes, originalRates, originalBullets);

        float elapsedTime = 0f;

        while (elapsedTime < durationOfAttack2)
        {
            elapsedTime += Time.deltaTime;

            // Movimiento suave con Sin para simular vaivén en el eje Y
            float offsetY = Mathf.Sin(elapsedTime * moveSpeed) * moveAmplitudeY;
            transform.position = new Vector3(transform.position.x, initialPosition.y + offsetY, transform.position.z);

            // Ajustar parámetros del Animator
            animator.SetFloat("Horizontal", 0);
            animator.SetFloat("Vertical", offsetY);
            animator.SetFloat("Speed", moveSpeed);

            yield return null; // Esperar al siguiente frame
        }

        // Restaurar los valores originales antes de terminar Attack2
        RestoreSpawnerValues(spawnersAttack2, originalTypes, originalRates, originalBullets);
        ActivateSpawners(spawnersAttack2, false);

        // Restablecer el Animator a idle
        animator.SetFloat("Vertical", 0);
        animator.SetFloat("Speed", 0);

        while (Vector3.Distance(transform.position, initialPosition) > 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, initialPosition, moveSpeed * 2f * Time.deltaTime);
            yield return null;
        }

        Debug.Log("Ataque 2 terminado");
    }

    IEnumerator Attack3()
    {
        Debug.Log("Ataque 3 iniciado");

        // Activar spawners específicos de Attack 3
        ActivateSpawners(spawnersAttack3, true);

        // Arrays para guardar los valores originales
        BossBulletSpawner.SpawnerType[] originalTypes = new BossBulletSpawner.SpawnerType[spawnersAttack3.Length];
        float[] originalRates = new float[spawnersAttack3.Length];
        GameObject[] originalBullets = new GameObject[spawnersAttack3.Length];

        // Guardar y cambiar los valores de firingRate y bullet 
        SetSpawnerValues(spawnersAttack3, newSpawnerTypes3, newRates3, newBullets3, newAngles3, originalTypes, originalRates, originalBullets);

        float elapsedTime = 0f;

        while (elapsedTime < durationOfAttack3)
        {
            elapsedTime += Time.deltaTime;

            // Movimiento suave en el eje X con Sin para simular vaivén
            float offsetX = Mathf.Sin(elapsedTime * moveSpeed) * moveAmplitudeX;
            transform.position = new Vector3(initialPosition.x + offsetX, transform.position.y, transform.position.z);

            // Ajustar parámetros del Animator
            animator.SetFloat("Horizontal", offsetX);
            animator.SetFloat("Vertical", 0);
            animator.SetFloat("Speed", moveSpeed);

            yield return null; // Esperar al siguiente frame
        }

        // Restaurar los valores originales antes de terminar Attack3
        RestoreSpawnerValues(spawnersAttack3, originalTypes, originalRates, originalBullets);
        ActivateSpawners(spawnersAttack3, false);

        // Restablecer el Animator a idle
        animator.SetFloat("Horizontal", 0);
        animator.SetFloat("Speed", 0);

        while (Vector3.Distance(transform.position, initialPosition) > 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, initialPosition, moveSpeed * 2f * Time.deltaTime);
            yield return null;
        }

        Debug.Log("Ataque 3 terminado");
    }

    // Función para activar o desactivar un grupo de spawners
    void ActivateSpawners(BossBulletSpawner[] spawners, bool isActive)
    {
        foreach (BossBulletSpawner spawner in spawners)
        {
            spawner.enabled = isActive;
        }
    }

    void RestoreSpawnerValues(BossBulletSpawner[] spawners, BossBulletSpawner.SpawnerType[] originalTypes, float[] originalRates, GameObject[] originalBullets)
    {
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].SetSpawnerType(originalTypes[i]);
            spawners[i].SetFiringRate(originalRates[i]);
            spawners[i].SetBullet(originalBullets[i]);
            spawners[i].transform.rotation = Quaternion.identity;
        }
    }

    void SetSpawnerValues(BossBulletSpawner[] spawners, BossBulletSpawner.SpawnerType[] newTypes, float[] newRates, GameObject[] newBullets, float[] newAngles, 
    BossBulletSpawner.SpawnerType[] originalTypes, float[] originalRates, GameObject[] originalBullets)
    {
        for (int i = 0; i < spawners.Length; i++)
        {
            // Guardar valores originales
            originalTypes[i] = spawners[i].GetSpawnerType();
            spawners[i].SetSpawnerType(newTypes[i]);

            originalRates[i] = spawners[i].GetFiringRate();
            spawners[i].SetFiringRate(newRates[i]);

            originalBullets[i] = spawners[i].GetBullet();
            spawners[i].SetBullet(newBullets[i]);

            // Set different rotation to each spawner
            spawners[i].transform.rotation = Quaternion.Euler(0f, 0f, newAngles[i]); 
        }
    }
}
