/*
 * Tracks the player's health and a defense pool that absorbs damage first. Each change plays a
 * sound and a flash, and PlayerDeath is raised when health reaches zero. The first instance
 * survives scene loads, and any later copy destroys itself in Awake.
 */
using System;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public static PlayerHealth Instance;

    [SerializeField] private FlashEffect flashEffect; // Effect of flashes
    [SerializeField] private Material damageFlashEffect; // Damage flash
    [SerializeField] private Material healFlashEffect; // Heal flash
    [SerializeField] private Material shieldFlashEffect; // Shield flash

    public int maxHealth = 100;
    public int currentHealth;
    public int maxDefense = 100;
    public int currentDefense;

    [Header("Sound effects")]
    public AudioClip healSfx;
    public AudioClip shieldSfx;
    public AudioClip damageSfx;
    public AudioClip deathSfx;
    public AudioClip powerupSfx;

    public event EventHandler PlayerDeath;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second player object created by a later scene is removed, and the first instance
            // is kept.
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Start runs once for the persistent object, so both pools are filled to their maximums
        // when it first appears, not on each scene load.
        currentHealth = maxHealth;
        currentDefense = maxDefense;
    }

    public void TakeDamage(int amount)
    {
        if (currentDefense > 0)
        {
            // The overflow past defense reaches health. With defense 30, a hit of 50 gives excess
            // 20, clamps defense to 0 and takes 20 from health. With defense 80, the same hit
            // leaves health untouched and defense at 30.
            int excessDamage = amount - currentDefense;
            currentDefense -= amount;

            SoundManager.instance.RandomizeSfx(damageSfx);
            flashEffect.Flash(damageFlashEffect);

            if (currentDefense < 0)
            {
                currentDefense = 0;
            }

            if (excessDamage > 0)
            {
                currentHealth -= excessDamage;
            }
                
        }
        else
        {
            currentHealth -= amount;

            SoundManager.instance.RandomizeSfx(damageSfx);
            flashEffect.Flash(damageFlashEffect);
        }
        // Trigger events if current health drops to 0
        if (currentHealth <=  0)
        {
            SoundManager.instance.PlaySingle(deathSfx);

            PlayerDeath?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Heal(int amount)
    {
        currentHealth += amount;

        SoundManager.instance.PlaySingle(healSfx);
        flashEffect.Flash(healFlashEffect);

        // The clamp comes after the addition, e.g. 90 plus 25 ends at 100 when the maximum is 100.
        if (currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }
    }

    public void GainDefense(int amount)
    {
        currentDefense += amount;

        SoundManager.instance.PlaySingle(shieldSfx);
        flashEffect.Flash(shieldFlashEffect);

        if (currentDefense > maxDefense) {
            currentDefense = maxDefense;
        }
    }

    public void HealthBuff(int amount)
    {
        // Raising both by the same amount keeps current health within the maximum without a clamp.
        maxHealth += amount;
        currentHealth += amount;

        SoundManager.instance.PlaySingle(powerupSfx);
        Debug.Log("Health increased to: " + maxHealth);
    }

    public void DefenseBuff(int amount)
    {
        maxDefense += amount;
        currentDefense += amount;

        SoundManager.instance.PlaySingle(powerupSfx);
        Debug.Log("Defense increased to: " + maxDefense);
    }
}
