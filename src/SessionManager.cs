/*
 * Keeps one scene-persistent login state with the user name and broadcasts each change through a
 * static event.
 */
using UnityEngine;

public class SessionManager : MonoBehaviour
{
    public static SessionManager Instance;

    public bool IsLoggedIn { get; private set; }
    public string Username { get; private set; }

    /// <summary>
    /// Raised with the new flag on every Login and Logout, even when it is unchanged.
    /// </summary>
    public static event System.Action<bool> OnLoginStatusChanged;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void Login(string username)
    {
        IsLoggedIn = true;
        Username = username;
        OnLoginStatusChanged?.Invoke(IsLoggedIn);
    }

    // Método para cerrar sesión
    public void Logout()
    {
        IsLoggedIn = false;
        // Logout leaves Username empty rather than null.
        Username = string.Empty;
        OnLoginStatusChanged?.Invoke(IsLoggedIn);
    }
}
