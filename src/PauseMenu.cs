/*
 * Toggles a pause menu with Escape. Pausing refreshes the stats and inventory panels, freezes time
 * and pauses the music, and resuming undoes this. Restart and Quit destroy the player singleton,
 * reset the play timer and load scene "1" or StartMenu through SceneLoader.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] private GameObject menuPausa;
    [SerializeField] private GameObject loadingGameOver;
    public PlayerStats playerStats;
    public InventoryUI inventoryUI;
    public SoundManager soundManager;
    private bool isPaused;
    private float restartTime = 4f;

    void Start()
    {
        soundManager = FindObjectOfType<SoundManager>();
        }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Resumes only if both the flag and the menu are active. If the menu was hidden some
            // other way while isPaused stays true, Escape pauses again.
            if (isPaused && menuPausa.activeSelf)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Pause()
    {
        isPaused = true;
        // Both panels change only when asked, so they are refreshed on each pause to show current
        // values.
        playerStats.UpdateStatsUI();
        inventoryUI.UpdateInventoryUI();
        Time.timeScale = 0;
        MusicManager.Instance.PauseMusic();
        menuPausa.SetActive(true);
    }


    public void Resume()
    {
        isPaused = false;
        Time.timeScale = 1;
        MusicManager.Instance.ResumeMusic();
        menuPausa.SetActive(false);
    }

     public void Restart()
    {
        isPaused = false;
        Time.timeScale = 1;
        menuPausa.SetActive(false);
        loadingGameOver.SetActive(true);
        if(PlayerHealth.Instance != null)
        {
            Destroy(PlayerHealth.Instance.gameObject);
            PlayerHealth.Instance = null;
        }
        TimeTracker.Instance.ResetPlayTime();
        SceneLoader sceneLoader = FindObjectOfType<SceneLoader>();
        sceneLoader.LoadSceneWithDelay("1", restartTime);
        // The Level1 track plays as the game restarts.
        MusicManager.Instance.PlayMusic("Level1", 0.5f);
    }

    public void Quit()
    {
        // Unlike Restart, this leaves the time scale alone. SceneLoader sets it to 0 for the wait,
        // then to 1 before loading.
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
