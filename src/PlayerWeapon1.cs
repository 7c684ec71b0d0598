using UnityEngine;

public class PlayerWeapon1 : MonoBehaviour
{
    [SerializeField] public string name;
    private SpriteRenderer spriteRenderer;
    public Camera camera;           

    public Transform[] spawners;        // Array of bullet spawners
    [Range(0.01f, 2f)][SerializeField] public float fireRate = 0.2f;
    [SerializeField] public float damage;

    public GameObject bulletPrefab;     // Bullet prefab
    [Header("Sound effects")]
    public AudioClip shotSound;
    public AudioClip powerupSfx;

    private float fireTimer = 0f;       // Time before next shot

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        Bullet bullet = bulletPrefab.GetComponent<Bullet>();
        if (bullet != null)
        {
            damage = bullet.bulletDamage;
        }
    }

    private void Update()
    {
        RotateTowardsMouse();
        CheckFiring();
    }

    private void RotateTowardsMouse()
    {
        // Rotation angle
        float angle = GetAngleTowardsMouse();

        // Update the current transform rotation
        transform.rotation = Quaternion.Euler(0, 0, angle);

        // Reflection if necessary
        spriteRenderer.flipY = (angle >= 90f && angle <= 270f);
    }

    private float GetAngleTowardsMouse()
    {
        // Calculate the direction vector from the weapon to the mouse point
        Vector3 direction = camera.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        direction.z = 0; // Ignore depth component

        // Calculate the 360 degree angle
        float angle = Vector3.SignedAngle(Vector3.right, direction, Vector3.forward);

        // Ensure the angle is within the range [0, 360]
        angle = (angle + 360) % 360;

        return angle;
    }

    private void CheckFiring()
    {
        // If touching the mouse and the fire timer has reached 0,
        // then fire the weapon and reset the Fire Rate timer
        if (Input.GetMouseButton(0) && fireTimer <= 0)
        {
            FireFromSpawners();
            // Play shot Sfx
            SoundManager.instance.RandomizeSfx(shotSound);

            fireTimer = fireRate;
        }
        else
        {
            fireTimer -= Time.deltaTime;
        }
    }

    private void FireFromSpawners()
    {
        // For each spawner, fire a bullet
        foreach (Transform spawner in spawners)
        {          
            // Calculate the angle to align the bullet with the weapon
            Vector3 firePointDirection = (spawner.position - transform.position).normalized;
            float angle = Mathf.Atan2(firePointDirection.y, firePointDirection.x) * Mathf.Rad2Deg;

            GameObject bullet = Instantiate(bulletPrefab, spawner.position, Quaternion.Euler(0, 0, angle));
            
            // Set the bullet damage to the weapon's damage
            Bullet bulletScript = bullet.GetComponent<Bullet>();
            
            if (bulletScript != null)
            {
                bulletScript.bulletDamage = damage;
            }

            Destroy(bullet, 2f);
        }
    }

    private void OnDrawGizmos()
    {
        // Draw a circle around the weapon's transform in the editor
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, 1f);
    }

    // Function to change the fire rate
    public void increaseFireRate(float buff)
    {
        fireRate *= buff;

        // Play powerup Sfx
        SoundManager.instance.PlaySingle(powerupSfx);

        Debug.Log("Fire rate increased to: " + fireRate);
    }

    // Function to change the damage
    public void increaseDamage(float buff)
    {
        damage *= buff;
        
        // Play powerup Sfx
        SoundManager.instance.PlaySingle(powerupSfx);

        Debug.Log("Damage increased to: " + damage);
    }
}
