using UnityEngine;

public class StartMenu : MonoBehaviour
{
    public void Exit()
    {
        Debug.Log("Salir");
        Application.Quit();
    }
}
