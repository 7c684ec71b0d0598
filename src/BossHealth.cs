/*
 * Tracks a boss's health and runs the death sequence once, on the first hit that brings it to zero
 * or below. The sequence grants skill points through the player and weapon found at Start, spawns
 * the chest and portal under the room object, and decrements the level's enemy count, clearing the
 * room when it reaches zero. It then raises OnDeath and destroys the boss. The isDead flag, set
 * first in Die, turns later damage calls into no-ops.
 */
using UnityEngine;

public class BossHealth : MonoBehaviour
{
    [SerializeField] public float maxHealth = 100f;
    [SerializeField] public float currentHealth;
    [SerializeField] private FlashEffect flashEffect;
    [SerializeField] private Material damageFlashEffect;
    [Header("Sound effects")]
    public AudioClip takeDamageSfx;
    public AudioClip skillPointSfx;
    public bool isDead = false;
    public GameObject finalChest;
    public GameObject endPortal;
    public Transform spawnPoint;
    private PlayerController playerController;
    private PlayerWeapon1 weaponController;

    // Evento que se activará cuando el enemigo muera
    public event System.Action OnDeath;

    void Start()
    {
        currentHealth = maxHealth;

        // Buscar la instancia de PlayerController solo una vez
        playerController = FindObjectOfType<PlayerController>();
        if (playerController == null)
        {
            Debug.Log("no encuentra playercontroller");
        }
        weaponController = FindObjectOfType<PlayerWeapon1>();
        if (weaponController == null)
        {
            Debug.Log("no encuentra weaponcontroller");
        }
    }
    void InstantiateChest()
    {
        
        // Buscar el objeto con el nombre "1"
        GameObject roomObject = GameObject.Find("1");

        if (roomObject != null)
        {
            // Instanciar el cofre dentro del objeto encontrado
            GameObject finalChestInstance = Instantiate(finalChest, Vector3.zero, Quaternion.identity);
            GameObject endPortalInstance = Instantiate(endPortal, new Vector3(0f, 3f, 0f), Quaternion.identity);
            finalChestInstance.transform.SetParent(roomObject.transform);
            endPortalInstance.transform.SetParent(roomObject.transform); // Hacer el cofre y el portal hijos del objeto encontrado
        }
        else
        {
            Debug.LogError("No se encontró el objeto con el nombre: " + "1");
        }
    }

    

    public void CheckEnemyCountOnDeath()
    {
        // The room is cleared only when this decrement lands on exactly zero: the doors are the
        // child "Doors" of the object named after the current room number, the room is marked
        // cleared, and true is passed to SetDoorState.
        Level.EnemyCount--;

        if (Level.EnemyCount == 0)
        {
            Transform doorsToClear = GameObject.Find(PlayerController.CurrentRoom.RoomNumber.ToString()).transform.Find("Doors");
            PlayerController.CurrentRoom.Cleared = true;
            ChangeRooms.SetDoorState(PlayerController.CurrentRoom, doorsToClear, true);

            // Deactivates the boss's parent object, so the boss must have a parent transform.
            transform.parent.gameObject.SetActive(false);
        }
    }



    // Llamar a este método cuando el enemigo recibe daño.
    public void TakeDamage(float amount)
    {
        if (isDead) return;

        currentHealth -= amount;

        SoundManager.instance.RandomizeSfx(takeDamageSfx);

        flashEffect.Flash(damageFlashEffect);

        // With 100 health and hits of 40, the values go 60, 20, then −20, and Die runs on the
        // third hit after its sound and flash have played.
        if (currentHealth <= 0)
        {
            Die();
        }
    }

    public void Die()
    {
        isDead = true;

        SkillPointsManagement();

        InstantiateChest();

        CheckEnemyCountOnDeath();

        OnDeath?.Invoke();

        Destroy(gameObject);
    }

    public void SkillPointsManagement()
    {
        // Mostrar mensaje de punto de habilidad
        MessageManager messageManager = FindObjectOfType<MessageManager>();
        if (messageManager != null)
        {
            messageManager.ShowSkillMessage(playerController.name, weaponController.name);
        }
        // Añadir puntos a jugador y arma
        PlayerUpgrades.AddPlayerSkillPoint(playerController.name);
        WeaponUpgrades.AddWeaponSkillPoint(weaponController.name);

        SoundManager.instance.RandomizeSfx(skillPointSfx);
    }
}
