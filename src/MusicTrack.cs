/*
 * Pairs a name with a clip so that MusicManager.PlayMusic can find the clip by name.
 */
using UnityEngine;

[System.Serializable]
public struct MusicTrack
{
    public string trackName;
    public AudioClip clip;
}
