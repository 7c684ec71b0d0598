/*
 * Each frame this finds the room whose area holds the player. On entering a room that is not yet
 * cleared, it activates the room's enemies, stores their count in Level.EnemyCount and closes its
 * doors, and it shows the boss bar if a BossHealth is among the enemies. EnterRoom runs only when
 * the found room differs from PlayerController.CurrentRoom, so it fires once per visit.
 * SetPlayerController must be called before Update runs with Rooms set.
 */
using UnityEngine;

public class ChangeRooms : MonoBehaviour
{
    public Transform Rooms;
    private PlayerController playerController;

    public void SetPlayerController(PlayerController controller)
    {
        playerController = controller;
    }

    void Update()
    {
        if (Rooms == null)
        {
            return;
        }

        // Buscar la sala cuya área contiene al jugador
        foreach (Transform child in Rooms)
        {
            LevelRoom room = child.GetComponent<LevelRoom>();
            Collider2D area = child.GetComponent<Collider2D>();

            if (room != null && area != null && area.OverlapPoint(playerController.transform.position))
            {
                if (room != PlayerController.CurrentRoom)
                {
                    EnterRoom(room);
                }
                return;
            }
        }
    }

    private void EnterRoom(LevelRoom room)
    {
        PlayerController.CurrentRoom = room;

        if (room.Cleared)
        {
            return;
        }

        Transform enemies = room.transform.Find("Enemies");
        enemies.gameObject.SetActive(true);
        // Only direct children of Enemies are counted; with none, the room is marked cleared at
        // once and its doors are left as they are.
        Level.EnemyCount = enemies.childCount;

        if (Level.EnemyCount > 0)
        {
            // Cerrar las puertas hasta acabar con los enemigos
            SetDoorState(room, room.transform.Find("Doors"), false);

            if (enemies.GetComponentInChildren<BossHealth>() != null)
            {
                CanvasController.instance.ShowBossUI();
            }
        }
        else
        {
            room.Cleared = true;
        }
    }

    // Cada puerta bloquea el paso mientras está activa
    public static void SetDoorState(LevelRoom room, Transform doors, bool open)
    {
        foreach (Transform door in doors)
        {
            door.gameObject.SetActive(!open);
        }
    }
}
