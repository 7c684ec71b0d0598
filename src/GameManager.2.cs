using UnityEngine;

public enum Direction { Up, Down, Left, Right }

[System.Serializable]
public struct MusicTrack
{
    public string trackName;
    public AudioClip clip;
}
