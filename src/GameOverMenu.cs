/*
 * Waits for a Player-tagged object, then subscribes to its PlayerDeath event. On death it freezes
 * time and shows the game over menu with the play time. Restart and Quit both unfreeze time,
 * destroy the player singleton, reset the timer and pass a delayed load to SceneLoader. Restart
 * goes to scene "1" after restartTime and restarts the music. Quit goes to StartMenu with main
 * menu music.
 */
using System.Collections;
using UnityEngine;

public class GameOverMenu : MonoBehaviour
{
    [SerializeField] private GameObject gameOverMenu;
    [SerializeField] private GameObject loadingGameOver;
    private float restartTime = 4f;
    [SerializeField] private UnityEngine.UI.Text playTimeText;

    private PlayerHealth playerHealth;

    void Start()
    {
        StartCoroutine(FindPlayerAndSubscribe());
    }

    IEnumerator FindPlayerAndSubscribe()
    {
        // Polls once per frame, because the player may appear after this menu starts. A tagged
        // object that has no PlayerHealth keeps the loop running.
        while (playerHealth == null)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                playerHealth = player.GetComponent<PlayerHealth>();
            }
            yield return null;
        }

        playerHealth.PlayerDeath += ActivateMenu;
        Debug.Log("Player found and subscribed to death event");
    }

    void OnDestroy()
    {
        // Skipped if the player was never found. Otherwise it unhooks ActivateMenu so the player's
        // event no longer references this destroyed menu.
        if (playerHealth != null)
        {
            playerHealth.PlayerDeath -= ActivateMenu;
        }
    }

    private void ActivateMenu(object sender, System.EventArgs e)
    {
        Time.timeScale = 0;
        gameOverMenu.SetActive(true);
        System.TimeSpan t = System.TimeSpan.FromSeconds(TimeTracker.Instance.GetPlayTime());
        playTimeText.text = string.Format("Total Play Time: {0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
    }

    public void Restart()
    {
        Time.timeScale = 1;
        gameOverMenu.SetActive(false);
        loadingGameOver.SetActive(true);
        if(PlayerHealth.Instance != null)
        {
            Destroy(PlayerHealth.Instance.gameObject);
            PlayerHealth.Instance = null;
        }
        TimeTracker.Instance.ResetPlayTime();
        SceneLoader sceneLoader = FindObjectOfType<SceneLoader>();
        // restartTime gives a four-second wait in real time while the loading screen shows.
        sceneLoader.LoadSceneWithDelay("1", restartTime);
        MusicManager.Instance.RestartMusic(0.5f);
    }

    public void Quit()
    {
        Time.timeScale = 1;
        if(PlayerHealth.Instance != null)
        {
            Destroy(PlayerHealth.Instance.gameObject);
            PlayerHealth.Instance = null;
        }
        TimeTracker.Instance.ResetPlayTime();
        SceneLoader sceneLoader = FindObjectOfType<SceneLoader>();
        sceneLoader.LoadSceneWithDelay("StartMenu", 2f);
        MusicManager.Instance.PlayMusic("MainMenu", 0.5f);
    }
}
