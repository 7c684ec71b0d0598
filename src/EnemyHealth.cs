/*
 * Tracks an enemy's health, updates its floating health bar and hit flash, and handles its death.
 * TakeDamage lowers health and, at zero or below, calls Explode, which spawns a scaled, timed
 * explosion effect and then calls Die. Die marks the enemy as dead, drops loot through its
 * LootBag, decrements the level's enemy count and destroys the object. When the last enemy in a
 * room dies, the room is marked cleared, its doors are opened and this object's parent is
 * deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour
{ 
    [SerializeField]
    public float maxHealth = 100f;
    [SerializeField]
    public float currentHealth;
    [SerializeField]
    private FloatingHealthBar healthBar;

    [SerializeField]
    private FlashEffect flashEffect;

    [SerializeField]
    private Material damageFlashEffect;

    public float explosionRadius = 2f; //Tamaño de la animación de explosión
    public float explosionEffectDuration = 0.5f;

    /// <summary>
    /// Set in Die so that hits arriving after death, before the deferred Destroy takes effect, are
    /// ignored.
    /// </summary>
    private bool isDead;

    [Header("Sound effects")]
    public AudioClip takeDamageSfx;
    public AudioClip explosionSfx;

    [Header("Death explosion")]
    public GameObject explosionEffectPrefab;

    void Awake()
    {
        // Looked up in Awake so it is ready in Start; this replaces any bar assigned in the
        // Inspector.
        healthBar = GetComponentInChildren<FloatingHealthBar>();
    }

    void Start()
    {
        currentHealth = maxHealth;
        healthBar.UpdateHealthBar(currentHealth, maxHealth);
        if (Camera.main != null)
        {
            healthBar.SetCamera(Camera.main);
        }
    }

    public void CheckEnemyCountOnDeath()
    {
        Level.EnemyCount--;
        if (Level.EnemyCount == 0)
        {
            // The room's scene object is found by name, which is the room number as text, and its
            // Doors child is passed to SetDoorState.
            Transform doorstate = GameObject.Find(PlayerController.CurrentRoom.RoomNumber.ToString()).transform.Find("Doors");
            PlayerController.CurrentRoom.Cleared = true;

            ChangeRooms.SetDoorState(PlayerController.CurrentRoom, doorstate, true);
            // The enemy must have a parent transform at this point; that parent is deactivated
            // once the enemy count reaches zero.
            transform.parent.gameObject.SetActive(false);
        }

    }

    public void TakeDamage(float amount)
    {
        if (isDead)
        {
            return;
        }

        currentHealth -= amount;
        healthBar.UpdateHealthBar(currentHealth, maxHealth);
        SoundManager.instance.RandomizeSfx(takeDamageSfx);

        flashEffect.Flash(damageFlashEffect);

        // Health can go below zero: an enemy with 100 health hit for 130 is left at -30, which
        // still triggers Explode.
        if (currentHealth <= 0)
        {
            Explode();
        }
    }

    public void Explode()
    {
        // Instanciar efecto de explosión
        GameObject explosionEffect = Instantiate(explosionEffectPrefab, transform.position, Quaternion.identity);
        // Scale is 0.8 times explosionRadius, so the default radius of 2 gives a scale of 1.6 on x
        // and y.
        explosionEffect.transform.localScale = new Vector3(explosionRadius * 0.8f, explosionRadius * 0.8f, 1); // Ajustar escala según el rango
        Animator explosionAnimator = explosionEffect.GetComponent<Animator>();
        explosionAnimator.SetTrigger("Explode");
        SoundManager.instance.RandomizeSfx(explosionSfx);

        // Destruir efecto de explosión
        Destroy(explosionEffect, explosionEffectDuration);

        Die();
    }

    public void Die()
    {
        // Set first so that any TakeDamage call made during the rest of the death sequence returns
        // early.
        isDead = true;
        healthBar.UpdateHealthBar(currentHealth, maxHealth);
        //Instanciar loot aleatorio
        GetComponent<LootBag>().InstantiateLoot(transform.position);
        //Comprobar enemigos vivos
        CheckEnemyCountOnDeath();
        Destroy(gameObject);
    }
}
