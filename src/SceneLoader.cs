using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement; // Necesario para cargar escenas

public class SceneLoader : MonoBehaviour
{
    public void LoadSceneWithDelay(string sceneName, float delay)
    {
        StartCoroutine(LoadSceneAfterDelay(sceneName, delay));
    }

    IEnumerator LoadSceneAfterDelay(string sceneName, float delay)
    {
        // Pausar el temporizador del juego
        Time.timeScale = 0;

        // Esperar el tiempo indicado sin verse afectado por Time.timeScale
        float elapsedRealTime = 0f;
        while (elapsedRealTime < delay)
        {
            elapsedRealTime += Time.unscaledDeltaTime;
            yield return null; // Esperar al siguiente frame
        }
        // Restablecer el temporizador del juego a su valor original
        Time.timeScale = 1;

        SceneManager.LoadScene(sceneName);
    }
}
