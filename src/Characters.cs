/*
 * Asset data describing one playable character: its prefab, sprite, name and base stats.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewCharacter", menuName = "Character")]
public class Characters : ScriptableObject
{
    public GameObject playableCharacter;
    public Sprite image;
    public string name;
    public int health;
    public int defense;
    public float speed;
}
