/*
 * Drives a boss through an endless loop of three attack phases. Each phase enables its own group
 * of BossBulletSpawner components and overwrites their type, firing rate, bullet prefab and Z
 * rotation from the per-attack arrays. When the phase ends it restores those values and disables
 * the group again. Attack1 only waits, while Attack2 and Attack3 also walk the boss from its
 * starting position out to four points and back, feeding the remaining offset to the Animator. The
 * starting position captured in Start anchors every movement, and the phases run strictly one
 * after another because each is awaited before the next begins.
 */
using System.Collections;
using UnityEngine;

public class Boss3 : MonoBehaviour
{
    [SerializeField] private Animator animator;
    public float moveSpeed = 2f;  // Velocidad de movimiento
    public float moveAmplitudeX = 3f;  // Amplitud en el eje X
    public float moveAmplitudeY = 2f;  // Amplitud en el eje Y
    public float circularMoveRadius = 3f;  // Radio para movimiento circular
    public float squareMoveSize = 1.5f;  // Tamaño del cuadrado para movimiento

    public float durationOfAttack1 = 5f;  // Duración de cada ataque
    public float durationOfAttack2 = 7f;  // Duración de cada ataque
    public float durationOfAttack3 = 4f;  // Duración de cada ataque
    public float timeBetweenAttacks = 2f;  // Tiempo de espera entre ataques

    /// <summary>
    /// Captured once in Start and never updated, so every corner and return point in Attack2 and
    /// Attack3 is measured from where the boss stood when it started.
    /// </summary>
    private Vector3 initialPosition;  // Para mantener la posición base del Boss
    public BossBulletSpawner[] allSpawners;  // Array de todos los BulletSpawners
    public BossBulletSpawner[] spawnersAttack1;  // Array de spawners para el ataque 1
    public BossBulletSpawner[] spawnersAttack2;  // Array de spawners para el ataque 2
    public BossBulletSpawner[] spawnersAttack3;  // Array de spawners para el ataque 3

    /// <summary>
    /// Each array in a block is matched by index to that attack's spawner group, so it must be at
    /// least as long as the group or SetSpawnerValues throws; angles are degrees around Z, so 90
    /// turns a spawner's right axis to point up.
    /// </summary>
    [Header("Angles, firing rates, bullet type and spawner (Attack 1)")]

    // Arrays para almacenar los ángulos, tasas de disparo, tipos de bullet y tipos de spawner
    public float[] newAngles1;
    public float[] newRates1;
    public BossBulletSpawner.SpawnerType[] newSpawnerTypes1;
    public GameObject[] newBullets1;

    [Header("Angles, firing rates, bullet type and spawner (Attack 2)")]
    // Arrays para almacenar los ángulos, tasas de disparo, tipos de bullet y tipos de spawner
    public float[] newAngles2;
    public float[] newRates2;
    public BossBulletSpawner.SpawnerType[] newSpawnerTypes2;
    public GameObject[] newBullets2;

    [Header("Angles, firing rates, bullet type and spawner (Attack 3)")]
    // Arrays para almacenar los ángulos, tasas de disparo, tipos de bullet y tipos de spawner
    public float[] newAngles3;
    public float[] newRates3;
    public BossBulletSpawner.SpawnerType[] newSpawnerTypes3;
    public GameObject[] newBullets3;

    void Start()
    {
        initialPosition = transform.position;  // Guardamos la posición inicial del Boss
        // Every spawner is switched off before the sequence starts, so none fires during the
        // two-second opening delay in AttackSequence.
        ActivateSpawners(allSpawners, false);  // Desactivar todos los spawners al inicio
        StartCoroutine(AttackSequence());  // Iniciar secuencia de ataques
    }

    /// <summary>
    /// Yielding on each StartCoroutine makes the loop wait until an attack fully finishes,
    /// including the walk back to the start point, before the gap begins; with defaults one pass is
    /// Attack1 for 5 s, a 2 s gap, Attack2, a 2 s gap, Attack3 and a 2 s gap. The loop has no exit
    /// and runs until the GameObject is deactivated or destroyed.
    /// </summary>
    IEnumerator AttackSequence()
    {
        yield return new WaitForSeconds(2f);  // Tiempo de espera antes de los ataques
        while (true)
        {
            // Secuencia de ataques 1, 2, y 3
            yield return StartCoroutine(Attack1());
            yield return new WaitForSeconds(timeBetweenAttacks);

            yield return StartCoroutine(Attack2());
            yield return new WaitForSeconds(timeBetweenAttacks);

            yield return StartCoroutine(Attack3());
            yield return new WaitForSeconds(timeBetweenAttacks);
        }
    }

    // Ataque 1: Cambiar los ángulos, tasas de disparo, y spawnerType
    IEnumerator Attack1()
    {
        Debug.Log("Ataque 1 iniciado");

        ActivateSpawners(spawnersAttack1, true);

        // Arrays temporales para guardar los valores originales de los spawners
        BossBulletSpawner.SpawnerType[] originalTypes = new BossBulletSpawner.SpawnerType[spawnersAttack1.Length];
        float[] originalRates = new float[spawnersAttack1.Length];
        GameObject[] originalBullets = new GameObject[spawnersAttack1.Length];

        // Aplicar los nuevos valores a los spawners para el ataque, guardando los originales
        SetSpawnerValues(spawnersAttack1, newSpawnerTypes1, newRates1, newBullets1, newAngles1, originalTypes, originalRates, originalBullets);

        // Attack1 has no movement, so it lasts exactly durationOfAttack1 seconds, 5 by default,
        // before the saved values go back and the group is switched off.
        yield return new WaitForSeconds(durationOfAttack1);

        // Al final del ataque, restauramos los valores originales
        RestoreSpawnerValues(spawnersAttack1, originalTypes, originalRates, originalBullets);
        ActivateSpawners(spawnersAttack1, false);
        Debug.Log("Ataque 1 terminado");
    }

    // Ataque 2: Movimiento en cuadrado + Cambiar los ángulos, tasas de disparo, y spawnerType
    IEnumerator Attack2()
    {
        Debug.Log("Ataque 2 iniciado");

        ActivateSpawners(spawnersAttack2, true);

        // Arrays temporales para guardar los valores originales de los spawners
        BossBulletSpawner.SpawnerType[] originalTypes = new BossBulletSpawner.SpawnerType[spawnersAttack2.Length];
        float[] originalRates = new float[spawnersAttack2.Length];
        GameObject[] originalBullets = new GameObject[spawnersAttack2.Length];

        // Aplicar los nuevos valores a los spawners para el ataque, guardando los originales
        SetSpawnerValues(spawnersAttack2, newSpawnerTypes2, newRates2, newBullets2, newAngles2, originalTypes, originalRates, originalBullets);

        Vector3[] corners = new Vector3[4];
        // The corners form a rectangle 14 by 4 squareMoveSize units around the start point: with
        // 1.5 they sit at x ±10.5 and y ±3, visited top-left, top-right, bottom-right,
        // bottom-left.
        corners[0] = initialPosition + new Vector3(-squareMoveSize*7, squareMoveSize*2, 0);
        corners[1] = initialPosition + new Vector3(squareMoveSize * 7, squareMoveSize*2, 0);
        corners[2] = initialPosition + new Vector3(squareMoveSize * 7, -squareMoveSize*2, 0);
        corners[3] = initialPosition + new Vector3(-squareMoveSize * 7, -squareMoveSize*2, 0);

        // Each corner is a separate round trip from the centre: out, a 1 s pause, back to the
        // start point, another 1 s pause. With moveSpeed 2 each leg is about 10.92 units, or 5.5
        // s, so the attack runs about 4 × (11 + 2) ≈ 52 s; its length comes from this travel.
        for (int i = 0; i < corners.Length; i++)
        {
            // Moverse a cada esquina del cuadrado



            while (Vector3.Distance(transform.position, corners[i]) > 0.1f)
            {
                // MoveTowards never overshoots, and the loop ends once within 0.1 units, so the
                // boss can stop up to 0.1 short of the corner.
                transform.position = Vector3.MoveTowards(transform.position, corners[i], moveSpeed * Time.deltaTime);


                // Horizontal and Vertical receive the raw offset to the target, not a unit vector,
                // so their values shrink from about ±10.5 and ±3 toward zero as the boss
                // approaches.
                animator.SetFloat("Horizontal", corners[i].x - transform.position.x);
                animator.SetFloat("Vertical", corners[i].y - transform.position.y);
                animator.SetFloat("Speed", moveSpeed);
                yield return null;
            }

            // Zeroing the three parameters at each stop returns the Animator to its idle values
            // for the pause.
            animator.SetFloat("Horizontal", 0);
            animator.SetFloat("Vertical", 0);
            animator.SetFloat("Speed", 0);

            // Esperar un pequeño momento en cada esquina
            yield return new WaitForSeconds(1f);

            // Returning to the start point before the next corner makes every leg begin from the
            // centre.
            while (Vector3.Distance(transform.position, initialPosition) > 0.1f)
            {

                transform.position = Vector3.MoveTowards(transform.position, initialPosition, moveSpeed * Time.deltaTime);
                animator.SetFloat("Horizontal", initialPosition.x - transform.position.x);
                animator.SetFloat("Vertical", initialPosition.y - transform.position.y);
                animator.SetFloat("Speed", moveSpeed);
                yield return null;
            }

            animator.SetFloat("Horizontal", 0);
            animator.SetFloat("Vertical", 0);
            animator.SetFloat("Speed", 0);

            yield return new WaitForSeconds(1f);
        }

        // Values are restored and the group disabled before the final return; since each round
        // trip already ended within 0.1 of the start point, this last double-speed move covers at
        // most that distance.
        RestoreSpawnerValues(spawnersAttack2, originalTypes, originalRates, originalBullets);
        ActivateSpawners(spawnersAttack2, false);

        while (Vector3.Distance(transform.position, initialPosition) > 0.1f)
        {

            transform.position = Vector3.MoveTowards(transform.position, initialPosition, moveSpeed * 2 * Time.deltaTime);
            yield return null;
        }

        animator.SetFloat("Horizontal", 0);
        animator.SetFloat("Vertical", 0);
        animator.SetFloat("Speed", 0);

        Debug.Log("Ataque 2 terminado");
    }



    // Ataque 3: Movimiento en cruz + Cambiar los ángulos, tasas de disparo, y spawnerType
    IEnumerator Attack3()
    {
        Debug.Log("Ataque 3 iniciado");

        ActivateSpawners(spawnersAttack3, true);

        // Arrays temporales para guardar los valores originales de los spawners
        BossBulletSpawner.SpawnerType[] originalTypes = new BossBulletSpawner.SpawnerType[spawnersAttack3.Length];
        float[] originalRates = new float[spawnersAttack3.Length];
        GameObject[] originalBullets = new GameObject[spawnersAttack3.Length];

        // Aplicar los nuevos valores a los spawners para el ataque, guardando los originales
        SetSpawnerValues(spawnersAttack3, newSpawnerTypes3, newRates3, newBullets3, newAngles3, originalTypes, originalRates, originalBullets);

        Vector3[] corners = new Vector3[4];
        // The four points form a plus shape: up and down by 2 × squareMoveSize, right and left by
        // 7 × squareMoveSize, so with 1.5 they are (0, 3), (0, −3), (10.5, 0) and (−10.5, 0) from
        // the start point.
        corners[0] = initialPosition + new Vector3(0, squareMoveSize*2, 0);
        corners[1] = initialPosition + new Vector3(0, -squareMoveSize*2, 0);
        corners[2] = initialPosition + new Vector3(squareMoveSize *7, 0, 0);
        corners[3] = initialPosition + new Vector3(-squareMoveSize * 7, 0, 0);

        // The same out-and-back pattern as Attack2: with moveSpeed 2 the vertical legs take 1.5 s
        // each and the horizontal ones 5.25 s, about 27 s of travel plus 8 s of pauses.
        for (int i = 0; i < corners.Length; i++)
        {
            // Moverse a cada punto



            while (Vector3.Distance(transform.position, corners[i]) > 0.1f)
            {
                transform.position = Vector3.MoveTowards(transform.position, corners[i], moveSpeed * Time.deltaTime);


                animator.SetFloat("Horizontal", corners[i].x - transform.position.x);
                animator.SetFloat("Vertical", corners[i].y - transform.position.y);
                animator.SetFloat("Speed", moveSpeed);
                yield return null;
            }

            animator.SetFloat("Horizontal", 0);
            animator.SetFloat("Vertical", 0);
            animator.SetFloat("Speed", 0);

            // Esperar un pequeño momento en cada punto
            yield return new WaitForSeconds(1f);

            while (Vector3.Distance(transform.position, initialPosition) > 0.1f)
            {

                transform.position = Vector3.MoveTowards(transform.position, initialPosition, moveSpeed * Time.deltaTime);
                animator.SetFloat("Horizontal", initialPosition.x - transform.position.x);
                animator.SetFloat("Vertical", initialPosition.y - transform.position.y);
                animator.SetFloat("Speed", moveSpeed);
                yield return null;
            }

            animator.SetFloat("Horizontal", 0);
            animator.SetFloat("Vertical", 0);
            animator.SetFloat("Speed", 0);

            yield return new WaitForSeconds(1f);
        }

        // As in Attack2, the originals go back and the group is switched off before the short
        // return.
        RestoreSpawnerValues(spawnersAttack3, originalTypes, originalRates, originalBullets);
        ActivateSpawners(spawnersAttack3, false);

        while (Vector3.Distance(transform.position, initialPosition) > 0.1f)
        {

            transform.position = Vector3.MoveTowards(transform.position, initialPosition, moveSpeed * 2 * Time.deltaTime);
            yield return null;
        }

        animator.SetFloat("Horizontal", 0);
        animator.SetFloat("Vertical", 0);
        animator.SetFloat("Speed", 0);

        Debug.Log("Ataque 3 terminado");
    }

    // Método para activar o desactivar spawners en un array
    void ActivateSpawners(BossBulletSpawner[] spawners, bool isActive)
    {
        // Toggles only the component's enabled flag and leaves the GameObject active; a null array
        // or element throws.
        foreach (BossBulletSpawner spawner in spawners)
        {
            spawner.enabled = isActive;  // Activa o desactiva el spawner
        }
    }

    // Método para restaurar los valores originales de los spawners
    void RestoreSpawnerValues(BossBulletSpawner[] spawners, BossBulletSpawner.SpawnerType[] originalTypes, float[] originalRates, GameObject[] originalBullets)
    {
        // Writes back what SetSpawnerValues saved at the same index, so it needs the same spawner
        // array and the arrays that call filled; rotation is not saved and is reset to identity
        // whatever it was before the attack.
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].SetSpawnerType(originalTypes[i]);  // Restaurar el tipo de spawner original
            spawners[i].SetFiringRate(originalRates[i]);  // Restaurar la tasa de disparo original
            spawners[i].SetBullet(originalBullets[i]);  // Restaurar el bullet original
            spawners[i].transform.rotation = Quaternion.identity;  // Restaurar la rotación original
        }
    }

    // Método para asignar los nuevos valores y guardar los originales
    void SetSpawnerValues(BossBulletSpawner[] spawners, BossBulletSpawner.SpawnerType[] newTypes, float[] newRates, GameObject[] newBullets, float[] newAngles,
                          BossBulletSpawner.SpawnerType[] originalTypes, float[] originalRates, GameObject[] originalBullets)
    {
        // Each current value is read before it is overwritten, so the original arrays hold the
        // pre-attack state; every array is indexed by spawner position, and entries past
        // spawners.Length are ignored.
        for (int i = 0; i < spawners.Length; i++)
        {
            // Guardamos los valores originales antes de cambiarlos
            originalTypes[i] = spawners[i].GetSpawnerType();  // Guardar el tipo de spawner original
            spawners[i].SetSpawnerType(newTypes[i]);  // Asignar el nuevo tipo de spawner

            // Guardar y asignar la nueva tasa de disparo
            originalRates[i] = spawners[i].GetFiringRate();  // Guardar la tasa de disparo original
            spawners[i].SetFiringRate(newRates[i]);  // Asignar la nueva tasa de disparo

            // Guardar y asignar el nuevo bullet
            originalBullets[i] = spawners[i].GetBullet();  // Guardar el bullet original
            spawners[i].SetBullet(newBullets[i]);  // Asignar el nuevo bullet

            // Asignar el nuevo ángulo (rotación)
            spawners[i].transform.rotation = Quaternion.Euler(0, 0, newAngles[i]);  // Rotación en el eje Z
        }
    }
}
