using UnityEngine;

public class BossBulletSpawner : MonoBehaviour
{
    public enum SpawnerType { Straight, Spin }

    [Header("Spawner attributes")]
    [SerializeField] private SpawnerType spawnerType;
    [SerializeField] private float firingRate = 1f;    // Segundos entre disparos
    [SerializeField] private float spinSpeed = 90f;    // Grados por segundo (Spin)

    [Header("Bullet")]
    [SerializeField] private GameObject bullet;

    private float timer = 0f;

    void Update()
    {
        timer += Time.deltaTime;

        // El tipo Spin gira sobre Z mientras dispara, formando una espiral
        if (spawnerType == SpawnerType.Spin)
        {
            transform.eulerAngles = new Vector3(0f, 0f, transform.eulerAngles.z + spinSpeed * Time.deltaTime);
        }

        if (timer >= firingRate)
        {
            Fire();
            timer = 0f;
        }
    }

    private void Fire()
    {
        // La bala avanza según su eje derecho, el del spawner
        Instantiate(bullet, transform.position, transform.rotation);
    }

    public SpawnerType GetSpawnerType()
    {
        return spawnerType;
    }

    public void SetSpawnerType(SpawnerType type)
    {
        spawnerType = type;
    }

    public float GetFiringRate()
    {
        return firingRate;
    }

    public void SetFiringRate(float rate)
    {
        firingRate = rate;
    }

    public GameObject GetBullet()
    {
        return bullet;
    }

    public void SetBullet(GameObject newBullet)
    {
        bullet = newBullet;
    }
}
