/*
 * Level exit that shows a prompt while the player is inside its trigger and loads the next level
 * when F is pressed there. Levels are scenes named by number: the active scene's name is parsed
 * and incremented, and the result is used both as the scene to load and to build the music track
 * name. A loading panel is shown first if a CanvasController exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour
{
    private string nextLevelName;

    /// <summary>
    /// Set and cleared by the trigger callbacks; Update checks it together with the F key.
    /// </summary>
    private bool isPlayerNear = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerNear = true;
            MessageManager messageManager = Object.FindObjectOfType<MessageManager>();
            if (messageManager != null)
            {
                string message = "Press F to enter the next level";
                messageManager.ShowInteractionMessage(message);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerNear = false;
            MessageManager messageManager = Object.FindObjectOfType<MessageManager>();
            if (messageManager != null)
            {
                messageManager.HideAllMessages();
            }
        }
    }

    private void LoadNextLevel()
    {
        // Mostrar el panel de carga
        if (CanvasController.instance != null)
        {
            CanvasController.instance.ShowLoadingPanel();
        }
        else
        {
            Debug.LogWarning("No se encontró el CanvasController en la escena.");
        }

        // Cargar la escena
        SceneLoader sceneLoader = Object.FindObjectOfType<SceneLoader>();
        string currentSceneName = SceneManager.GetActiveScene().name;
        // Scene names must be integers, because int.Parse throws otherwise. For example, scene 3
        // leads to scene 4 and the music track Level4.
        int currentLevel = int.Parse(currentSceneName);
        currentLevel++;
        currentSceneName = currentLevel.ToString();
        string currentMusicName = "Level" + currentSceneName;
        // A SceneLoader must exist in the scene at this point; the load is requested with a delay
        // argument of 6.
        sceneLoader.LoadSceneWithDelay(currentSceneName, 6f);
        MusicManager.Instance.PlayMusic(currentMusicName, 0.5f);
    }

    private void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding F starts just one
        // load per press.
        if (isPlayerNear && Input.GetKeyDown(KeyCode.F))
        {
            LoadNextLevel();
        }
    }
}
