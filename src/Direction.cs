/// <summary>
/// The four directions Up, Down, Left and Right as enum values.
/// </summary>
public enum Direction { Up, Down, Left, Right }
