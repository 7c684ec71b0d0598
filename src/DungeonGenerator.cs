/*
 * Builds a grid dungeon at startup by growing breadth-first outward from a starting room. Rooms
 * are stored in a dictionary keyed by world position, so each cell holds at most one room. A queue
 * holds the rooms whose free doors still need neighbours. Each new room gets a prefab with a door
 * facing back toward its parent, and the door flags on both sides are set. When the room budget is
 * spent, a final room is attached to the last room placed. Then every door with no matching door
 * across from it is switched off, and each room's door objects are shown or hidden to match.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonGenerator : MonoBehaviour
{
    public int totalRooms = 8;
    public GameObject initialRoomPrefab;
    public GameObject finalRoomUpPrefab;
    public GameObject finalRoomDownPrefab;
    public GameObject finalRoomLeftPrefab;
    public GameObject finalRoomRightPrefab;
    public List<GameObject> roomPrefabs;

    /// <summary>
    /// These are the grid steps between room centres. Both are whole numbers, so positions built by
    /// adding them stay exact floats and match as dictionary keys.
    /// </summary>
    private float horizontalDistance = 26f;
    private float verticalDistance = 12f;

    /// <summary>
    /// Looks up every placed room by position, the final room included; all neighbour checks read
    /// only this map.
    /// </summary>
    private Dictionary<Vector2, Room> rooms = new Dictionary<Vector2, Room>();
    /// <summary>
    /// Rooms whose doors have not been expanded yet, kept in placement order, which makes the
    /// growth breadth-first.
    /// </summary>
    private Queue<Room> roomsToProcess = new Queue<Room>();

    void Start()
    {
        GenerateDungeon();
    }

    void GenerateDungeon()
    {
        Vector2 startPosition = Vector2.zero;
        GameObject startRoomObj = Instantiate(initialRoomPrefab, startPosition, Quaternion.identity);
        Room startRoom = startRoomObj.GetComponent<Room>();
        startRoom.position = startPosition;
        rooms.Add(startPosition, startRoom);
        roomsToProcess.Enqueue(startRoom);

        // Counts the start room. The loop stops at totalRooms - 1 to leave one slot for the final
        // room: with totalRooms 8, six rooms join the start room and the final room is the eighth.
        int roomsCreated = 1;
        Room lastRoom = null;

        // Also ends early if the queue empties, which happens when no queued room has a free door;
        // the dungeon is then smaller than totalRooms.
        while (roomsCreated < totalRooms - 1 && roomsToProcess.Count > 0)
        {
            Room currentRoom = roomsToProcess.Dequeue();
            List<Direction> availableDoors = GetAvailableDoors(currentRoom);

            foreach (Direction dir in availableDoors)
            {
                // Checked for each door as well, since one room can add up to four neighbours in a
                // single pass.
                if (roomsCreated >= totalRooms - 1) break;

                Vector2 newPos = currentRoom.position + GetOffset(dir);

                if (!rooms.ContainsKey(newPos))
                {
                    // The prefab must have a door pointing back at currentRoom; for example, a
                    // room placed to the Right needs a Left door.
                    GameObject newRoomObj = Instantiate(GetRandomRoomWithDoor(OppositeDirection(dir)), newPos, Quaternion.identity);
                    Room newRoom = newRoomObj.GetComponent<Room>();
                    newRoom.position = newPos;
                    rooms.Add(newPos, newRoom);
                    roomsToProcess.Enqueue(newRoom);
                    roomsCreated++;
                    // Sets flags only; the door objects are updated later by SetupDoors in
                    // CloseUnconnectedDoors.
                    OpenDoor(currentRoom, dir);
                    OpenDoor(newRoom, OppositeDirection(dir));

                    // Overwritten on every placement, so it ends as the last room created, which
                    // is where the final room attaches.
                    lastRoom = newRoom;
                }
                else
                {
                    // Links to the room already in that cell by opening the doors on both sides.
                    Room existingRoom = rooms[newPos];
                    OpenDoor(currentRoom, dir);
                    OpenDoor(existingRoom, OppositeDirection(dir));
                }
            }
        }

        if (lastRoom != null)
        {
            // Uses the first free door in Up, Down, Left, Right order; if the last room has none,
            // no final room is made.
            List<Direction> lastRoomDoors = GetAvailableDoors(lastRoom);
            if (lastRoomDoors.Count > 0)
            {
                Direction direction = lastRoomDoors[0];
                Vector2 finalRoomPos = lastRoom.position + GetOffset(direction);
                GenerateFinalRoom(finalRoomPos, OppositeDirection(direction));
            }
        }

        // Runs after the final room is added, so the final room's doors take part in the matching.
        CloseUnconnectedDoors();
    }

    /// <summary>
    /// Keeps a door only if the neighbouring cell holds a room with the opposite door, then applies
    /// the flags to the door objects. Clearing one flag never changes another room's result,
    /// because a door is cleared only when its partner door is already false or missing.
    /// </summary>
    void CloseUnconnectedDoors()
    {
        foreach (var entry in rooms)
        {
            Room room = entry.Value;
            if (room.hasTopDoor && !HasFacingDoor(room, Direction.Up))
            {
                room.hasTopDoor = false;
            }
            if (room.hasBottomDoor && !HasFacingDoor(room, Direction.Down))
            {
                room.hasBottomDoor = false;
            }
            if (room.hasLeftDoor && !HasFacingDoor(room, Direction.Left))
            {
                room.hasLeftDoor = false;
            }
            if (room.hasRightDoor && !HasFacingDoor(room, Direction.Right))
            {
                room.hasRightDoor = false;
            }
            room.SetupDoors(room.hasTopDoor, room.hasBottomDoor, room.hasLeftDoor, room.hasRightDoor);
        }
    }

    /// <summary>
    /// connectingDirection is the side of the final room that faces the last room. If the last
    /// room's free door is Right, the final room sits 26 units to the right and uses
    /// finalRoomLeftPrefab. It is neither queued nor counted in roomsCreated.
    /// </summary>
    void GenerateFinalRoom(Vector2 position, Direction connectingDirection)
    {
        GameObject finalRoomPrefab = null;
        switch (connectingDirection)
        {
            case Direction.Up:
                finalRoomPrefab = finalRoomUpPrefab;
                break;
            case Direction.Down:
                finalRoomPrefab = finalRoomDownPrefab;
                break;
            case Direction.Left:
                finalRoomPrefab = finalRoomLeftPrefab;
                break;
            case Direction.Right:
                finalRoomPrefab = finalRoomRightPrefab;
                break;
        }

        // If the matching prefab field is unassigned, nothing is placed.
        if (finalRoomPrefab != null)
        {
            Room finalRoom = Instantiate(finalRoomPrefab, position, Quaternion.identity).GetComponent<Room>();
            finalRoom.position = position;
            rooms.Add(position, finalRoom);
        }
    }

    /// <summary>
    /// Lists the doors the room has whose neighbouring cell is still empty, in Up, Down, Left,
    /// Right order.
    /// </summary>
    List<Direction> GetAvailableDoors(Room room)
    {
        List<Direction> availableDoors = new List<Direction>();

        if (room.hasTopDoor && !IsRoomAtPosition(room.position + GetOffset(Direction.Up))) availableDoors.Add(Direction.Up);
        if (room.hasBottomDoor && !IsRoomAtPosition(room.position + GetOffset(Direction.Down))) availableDoors.Add(Direction.Down);
        if (room.hasLeftDoor && !IsRoomAtPosition(room.position + GetOffset(Direction.Left))) availableDoors.Add(Direction.Left);
        if (room.hasRightDoor && !IsRoomAtPosition(room.position + GetOffset(Direction.Right))) availableDoors.Add(Direction.Right);

        return availableDoors;
    }

    /// <summary>
    /// Gives the step to the neighbouring cell: from (0,0), Up leads to (0,12) and Right leads to
    /// (26,0).
    /// </summary>
    Vector2 GetOffset(Direction direction)
    {
        switch (direction)
        {
            case Direction.Up: return new Vector2(0, verticalDistance);
            case Direction.Down: return new Vector2(0, -verticalDistance);
            case Direction.Left: return new Vector2(-horizontalDistance, 0);
            case Direction.Right: return new Vector2(horizontalDistance, 0);
            default: return Vector2.zero;
        }
    }

    bool IsRoomAtPosition(Vector2 position)
    {
        return rooms.ContainsKey(position);
    }

    /// <summary>
    /// True only when a room exists in the neighbouring cell and has a door on the side facing
    /// back.
    /// </summary>
    bool HasFacingDoor(Room room, Direction direction)
    {
        return rooms.TryGetValue(room.position + GetOffset(direction), out Room next) && next.HasDoor(OppositeDirection(direction));
    }

    /// <summary>
    /// Picks evenly among the prefabs whose Room has the required door; the integer Random.Range
    /// excludes its upper bound, so every index can be chosen. If no prefab has that door, any
    /// prefab is used.
    /// </summary>
    GameObject GetRandomRoomWithDoor(Direction requiredDoor)
    {
        List<GameObject> filteredRooms = roomPrefabs.FindAll(roomPrefab => roomPrefab.GetComponent<Room>().HasDoor(requiredDoor));
        if (filteredRooms.Count > 0)
        {
            return filteredRooms[Random.Range(0, filteredRooms.Count)];
        }
        return roomPrefabs[Random.Range(0, roomPrefabs.Count)];
    }

    Direction OppositeDirection(Direction direction)
    {
        switch (direction)
        {
            case Direction.Up: return Direction.Down;
            case Direction.Down: return Direction.Up;
            case Direction.Left: return Direction.Right;
            case Direction.Right: return Direction.Left;
            default: return direction;
        }
    }

    /// <summary>
    /// Only ever sets a flag to true; it does not touch the door objects.
    /// </summary>
    void OpenDoor(Room room, Direction direction)
    {
        switch (direction)
        {
            case Direction.Up: room.hasTopDoor = true; break;
            case Direction.Down: room.hasBottomDoor = true; break;
            case Direction.Left: room.hasLeftDoor = true; break;
            case Direction.Right: room.hasRightDoor = true; break;
        }
    }
}
