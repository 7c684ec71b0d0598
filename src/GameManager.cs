/*
 * Keeps a single GameManager across scene loads. It holds the character and weapon lists that the
 * menus index into. A later copy destroys itself in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public List<Characters> characters;
    public List<Weapons> weapons;
    
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public int GetPlayerIndex()
    {
        // Returns 0 if no PlayerIndex has been saved.
        return PlayerPrefs.GetInt("PlayerIndex");
    }
}
