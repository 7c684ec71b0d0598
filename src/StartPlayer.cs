/*
 * Builds the player at the start of a run. It reads the chosen character and weapon indices from
 * PlayerPrefs and instantiates that character from GameManager at this position. It then fits the
 * chosen weapon, loads saved stats, and connects the UI and rooms. The order in Start matters: the
 * weapon must exist before setStats reads it. Stats are also written before the new player's own
 * Start methods run, so PlayerHealth fills current health from the loaded maximum.
 */
using UnityEngine;

public class StartPlayer : MonoBehaviour
{
    void Start()
    {
        // Time restoration in case time stops
        Time.timeScale = 1f;

        // GetInt returns 0 for a key that was never saved, so a missing choice selects the first
        // character and weapon in GameManager's lists.
        int playerIndex = PlayerPrefs.GetInt("PlayerIndex");
        int weaponIndex = PlayerPrefs.GetInt("WeaponIndex");

        // Instance of the player
        GameObject player = Instantiate(GameManager.Instance.characters[playerIndex].playableCharacter, transform.position, Quaternion.identity);
        Sprite player_sprite = GameManager.Instance.characters[playerIndex].image;

        setTransform(player);
        setWeapon(player, weaponIndex);
        setStats(player);
        setUI(player, player_sprite);
        setRooms(player);
    }

    public void setTransform(GameObject player)
    {
        // If the player has a PlayerController
        if (player.GetComponent<PlayerController>() != null)
        {
            // Stored in PlayerController's static field, where it is shared rather than belonging
            // to one instance.
            PlayerController.playerTransform = player.transform;
        }
    }

    public void setWeapon(GameObject player, int index)
    {
        PlayerWeapon1 oldWeapon = player.GetComponentInChildren<PlayerWeapon1>();
        
        if (oldWeapon != null ) {
            // The weapon that comes with the character prefab is destroyed before the selected one
            // is added.
            Destroy(oldWeapon.gameObject);
        }
        // Instance the player weapon
        GameObject weapon = Instantiate(GameManager.Instance.weapons[index].playableWeapon, player.transform);
        // Parented to the player with an offset of 0.2 units below its pivot, so the weapon moves
        // with the player.
        weapon.transform.localPosition = new Vector3(0, -0.2f, 0);

        PlayerWeapon1 playerWeapon = weapon.GetComponent<PlayerWeapon1>();

        if (playerWeapon != null)
        {
            // The weapon aims by converting the mouse position through this camera, so the camera
            // is set before the weapon's first Update.
            playerWeapon.camera = Camera.main;
        }
    }

    public void setStats(GameObject player)
    {
        PlayerController playerController = player.GetComponent<PlayerController>();
        PlayerHealth playerHealth = player.GetComponent<PlayerHealth>();
        PlayerWeapon1 playerWeapon = player.GetComponentInChildren<PlayerWeapon1>();

        // These names prefix the PlayerPrefs keys, e.g. a player named Knight reads Knight_speed.
        // Each GetInt or GetFloat falls back to the current value when its key is missing.
        string playerName = playerController.name;
        string weaponName = playerWeapon.name;
        
        if (playerController != null)
        {
            // bombPrefab and bulletPrefab refer to prefabs, so the radius, damage and bullet speed
            // written here apply to every bomb and bullet spawned from them afterwards.
            PlayerBomb bombStats = playerController.bombPrefab.GetComponent<PlayerBomb>();
            playerController.bombs = PlayerPrefs.GetInt(playerName + "_bombs", playerController.bombs);
            playerController.speed = PlayerPrefs.GetFloat(playerName+"_speed", playerController.speed);
            playerController.dashDuration = PlayerPrefs.GetFloat(playerName + "_dashDuration", playerController.dashDuration);
            playerController.dashCooldown = PlayerPrefs.GetFloat(playerName + "_dashCooldown", playerController.dashCooldown);
            bombStats.explosionRadius = PlayerPrefs.GetFloat(playerName + "_explosionradius", bombStats.explosionRadius);
        }
        
        if (playerHealth != null)
        {
            // Only the maximums are loaded; PlayerHealth.Start runs afterwards and copies them
            // into current health and defense.
            playerHealth.maxHealth = PlayerPrefs.GetInt(playerName + "_maxHealth", playerHealth.maxHealth);
            playerHealth.maxDefense = PlayerPrefs.GetInt(playerName + "_maxDefense", playerHealth.maxDefense);
        }
        
        if (playerWeapon != null)
        {
            Bullet bulletStats = playerWeapon.bulletPrefab.GetComponent<Bullet>();
            bulletStats.bulletDamage = PlayerPrefs.GetFloat(weaponName + "_damage", bulletStats.bulletDamage);
            playerWeapon.fireRate = PlayerPrefs.GetFloat(weaponName + "_fireRate", playerWeapon.fireRate);
            bulletStats.speed = PlayerPrefs.GetFloat(weaponName + "_bulletSpeed", bulletStats.speed);
        } 
    }

    public void setCoinsUI(GameObject player)
    {
        // Coin's UI
        CoinText coinText = FindObjectOfType<CoinText>();
        if (coinText != null)
        {
            PlayerController playerController = player.GetComponent<PlayerController>();
            if (playerController != null)
            {
                coinText.SetPlayer(playerController);
            }
        }
    }

    public void setBombsUI(GameObject player)
    {
        // Bomb's UI
        BombText bombText = FindObjectOfType<BombText>();
        if (bombText != null)
        {
            PlayerController playerController = player.GetComponent<PlayerController>();
            if (playerController != null)
            {
                bombText.SetPlayer(playerController);
            }
        }
    }

    public void setHealthUI(GameObject player)
    {
        // Health object UI
        HealthUI healthUI = FindObjectOfType<HealthUI>();
        if (healthUI != null)
        {
            PlayerHealth playerHealth = player.GetComponent<PlayerHealth>();
            if (playerHealth != null)
            {
                healthUI.SetPlayer(playerHealth);
            }
        }
    }

    public void setDefenseUI(GameObject player)
    {
        // Health barrier UI
        DefenseUI defenseUI = FindObjectOfType<DefenseUI>();
        if (defenseUI != null)
        {
            PlayerHealth playerHealth = player.GetComponent<PlayerHealth>();
            if (playerHealth != null)
            {
                defenseUI.SetPlayer(playerHealth);
            }
        }
    }

    public void setPlayerImage(Sprite player)
    {
        // Weapon interaction
        PlayerImage playerImage = FindObjectOfType<PlayerImage>();
        if (playerImage != null)
        {
            playerImage.SetPlayer(player);
        }
    }

    /// <summary>
    /// Connects each UI element to the new player, and each element missing from the scene is
    /// skipped on its own.
    /// </summary>
    public void setUI(GameObject player, Sprite playerSprite)
    {
        setCoinsUI(player);
        setBombsUI(player);
        setHealthUI(player);
        setDefenseUI(player);
        setPlayerImage(playerSprite);
    }

    public void setRooms(GameObject player)
    {
        // Asigna el PlayerController al ChangeRooms si es necesario
        PlayerController playerController = player.GetComponent<PlayerController>();
        ChangeRooms playerRooms = player.GetComponent<ChangeRooms>();

        if (playerRooms != null)
        {
            if (playerController != null)
            {
                playerRooms.SetPlayerController(playerController);
            }
            // The active object named Rooms becomes the room container for ChangeRooms. A missing
            // container or a missing ChangeRooms component only logs an error and does not stop
            // setup.
            GameObject roomsObject = GameObject.Find("Rooms");

            if (roomsObject != null)
            {
                playerRooms.Rooms = roomsObject.transform;
            }
            else
            {
                Debug.LogError("No se encontró el objeto Rooms en la escena.");
            }
        }
        else
        {
            Debug.LogError("No se encontró el script ChangeRooms en el jugador.");
        }
    }
}
