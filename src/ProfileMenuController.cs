using UnityEngine;
using UnityEngine.UI;

public class ProfileMenuController : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject profile;

    // Método para manejar el logout
    public void OnLogoutButtonPressed()
    {
        // Lógica de logout
        SessionManager.Instance.Logout();
        profile.SetActive(false);
        mainMenu.SetActive(true);
    }
}
