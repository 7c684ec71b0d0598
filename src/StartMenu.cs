/*
 * Play resets the play timer, switches to Level1 music and loads scene "1" after a two-second
 * real-time wait. Exit quits the application.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{
    private float loadTime = 2f;

    public void Play()
    {
        TimeTracker.Instance.ResetPlayTime();
        SceneLoader sceneLoader = FindObjectOfType<SceneLoader>();
        sceneLoader.LoadSceneWithDelay("1", loadTime);
        MusicManager.Instance.PlayMusic("Level1", 0.5f);
    }

    public void Exit()
    {
        Debug.Log("Salir");
        Application.Quit();
    }
}
