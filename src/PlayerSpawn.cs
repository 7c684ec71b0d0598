/*
 * Moves the existing player, found by its Player tag, to this object's position when the scene
 * starts. It then connects the player to this scene's camera, its coin, bomb, health, defense and
 * portrait UI, and its Rooms container, and resets the bomb count to 3.
 */
using UnityEngine;

public class PlayerSpawn : MonoBehaviour
{
    void Start()
    {
        GameObject player = GameObject.FindWithTag("Player");

        if (player != null )
        {
            player.transform.position = transform.position;
        }

        SetWeapon(player);
        SetUI(player);
        SetRooms(player);
        resetBombs(player);
    }

    private void SetWeapon(GameObject player)
    {
        // Only the first PlayerWeapon1 in the player's hierarchy gets Camera.main, which
        // GetAngleTowardsMouse uses to turn the mouse position into world space.
        PlayerWeapon1 currentWeapon = player.GetComponentInChildren<PlayerWeapon1>();

        if (currentWeapon != null)
        {
            currentWeapon.camera = Camera.main;
        }
    }

    private void SetUI(GameObject player)
    {
        // Asigna el jugador a la interfaz de monedas
        CoinText coinText = FindObjectOfType<CoinText>();
        // Each UI lookup uses whatever object FindObjectOfType returns and is skipped when the
        // scene has no such object.
        if (coinText != null)
        {
            PlayerController playerController = player.GetComponent<PlayerController>();
            if (playerController != null)
            {
                coinText.SetPlayer(playerController);
            }
        }

        // Asigna el jugador a la interfaz de bombas
        BombText bombText = FindObjectOfType<BombText>();
        if (bombText != null)
        {
            PlayerController playerController = player.GetComponent<PlayerController>();
            if (playerController != null)
            {
                bombText.SetPlayer(playerController);
            }
        }

        // Asigna el jugador a la interfaz de vida
        HealthUI healthUI = FindObjectOfType<HealthUI>();
        if (healthUI != null)
        {
            PlayerHealth playerHealth = player.GetComponent<PlayerHealth>();
            if (playerHealth != null)
            {
                healthUI.SetPlayer(playerHealth);
            }
        }

        // Asigna el jugador a la interfaz de la barrera de vida
        DefenseUI defenseUI = FindObjectOfType<DefenseUI>();
        if (defenseUI != null)
        {
            PlayerHealth playerHealth = player.GetComponent<PlayerHealth>();
            if (playerHealth != null)
            {
                defenseUI.SetPlayer(playerHealth);
            }
        }

        // Asigna la imagen del jugador para el arma
        PlayerImage playerImage = FindObjectOfType<PlayerImage>();
        if (playerImage != null)
        {
            // The portrait takes the sprite the player's SpriteRenderer is currently showing.
            Sprite player_sprite = player.GetComponent<SpriteRenderer>().sprite;
            playerImage.SetPlayer(player_sprite);
        }
    }

    private void SetRooms(GameObject player)
    {
        PlayerController playerController = player.GetComponent<PlayerController>();
        ChangeRooms playerRooms = player.GetComponent<ChangeRooms>();

        if (playerRooms != null)
        {
            if (playerController != null)
            {
                playerRooms.SetPlayerController(playerController);
            }
            // GameObject.Find matches by exact name and only among active objects, so the
            // container must be active and named Rooms.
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

    private void resetBombs(GameObject player)
    {
        PlayerController playerController = player.GetComponent<PlayerController>();

        if (playerController != null) {
            // Every arrival at a spawn point sets the bomb count to three, whatever count the
            // player brought from the previous scene.
            playerController.bombs = 3;
        }
    }
}
