/*
 * Per-room data: a number, and a Cleared flag that ChangeRooms reads and sets.
 */
using UnityEngine;

public class LevelRoom : MonoBehaviour
{
    public int RoomNumber;
    public bool Cleared;
}
