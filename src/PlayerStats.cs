/*
 * Writes a multi-line summary of player stats into a UI text. It first takes components from its
 * own object. It then polls until Player- and Weapon-tagged objects exist, rebinds to their
 * components, reads the bullet and bomb prefab scripts and renders once. Each section appears only
 * if its source was found.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    private PlayerController playerController;
    private PlayerHealth playerHealth;
    private PlayerWeapon1 playerWeapon;
    private PlayerBomb bombScript;
    private Bullet bulletScript;
    public Text statsText;
    void Awake()
    {
        // These references are overwritten once the tagged objects are found.
        playerController = GetComponent<PlayerController>();
        playerHealth = GetComponent<PlayerHealth>();
        playerWeapon = GetComponent<PlayerWeapon1>();
    }

    void Start()
    {
        StartCoroutine(WaitForInitialization());
    }

    private System.Collections.IEnumerator WaitForInitialization()
    {
        GameObject player = null;
        GameObject weapon = null;

        // Both tags are looked up again every frame. A missing Weapon object keeps the loop
        // waiting even when the player exists.
        while(player == null || weapon == null)
        {
            player = GameObject.FindWithTag("Player");
            weapon = GameObject.FindWithTag("Weapon");
            yield return null;
        }
        
        playerController = player.GetComponent<PlayerController>();
        playerHealth = player.GetComponent<PlayerHealth>();
        playerWeapon = weapon.GetComponent<PlayerWeapon1>();

         // These checks only log a warning; the prefab lookups below run either way.
         if (playerController == null)
        {
            Debug.LogWarning("PlayerController aún no está inicializado.");
        }

        if (playerHealth == null)
        {
            Debug.LogWarning("PlayerHealth aún no está inicializado.");
        }

        if (playerWeapon == null)
        {
            Debug.LogWarning("PlayerWeapon aún no está inicializado.");
        }

        // Bullet speed and bomb values come from the prefabs, not from spawned instances.
        bulletScript = playerWeapon.bulletPrefab.GetComponent<Bullet>();
        bombScript = playerController.bombPrefab.GetComponent<PlayerBomb>();

        UpdateStatsUI();
    }
    
    public void UpdateStatsUI()
    {
       if (statsText == null)
        {
            Debug.LogError("StatsText no está asignado en el Inspector.");
            return;
        }
       
       // Each call rebuilds the text from scratch, and each section appends its lines. For
       // example, 80 of 100 health shows as "Health: 80/100".
       statsText.text = "Player stats" + "\n" + " " + "\n";
       if (playerHealth != null)
        {
            statsText.text += "Health: " + $"{playerHealth.currentHealth}/{playerHealth.maxHealth}\n";
            statsText.text += "Defense: " + $"{playerHealth.currentDefense}/{playerHealth.maxDefense}\n";
            }

        if (playerController != null)
        {
            statsText.text += "Movement speed: " + $"{playerController.speed}\n";
            statsText.text += "Dash duration: " + $"{playerController.dashDuration} s" + "\n";
            statsText.text += "Dash cooldown: " + $"{playerController.dashCooldown} s" + "\n" + " " + "\n";
        }

        if (playerWeapon != null)
        {
            statsText.text += "Bullet Damage: " + $"{playerWeapon.damage}\n";
            statsText.text += "Fire Rate: " + $"{playerWeapon.fireRate} bullets/s\n";
        }

        if (bulletScript != null)
        {
            statsText.text += "Bullet speed: " + $"{bulletScript.speed}\n";
        }

        if (bombScript != null)
        {
            // Prefab base values are scaled by the controller's multipliers. For example, radius 2
            // with multiplier 1.5 shows 3. playerController is set whenever bombScript is set.
            statsText.text += "Bomb radius: " + $"{bombScript.explosionRadius * playerController.bombRadiusMultiplier}\n";
            statsText.text += "Bomb delay: " + $"{bombScript.delay * playerController.bombDelayMultiplier} s\n";
        }
        
    }
}
