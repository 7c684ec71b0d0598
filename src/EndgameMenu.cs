/*
 * Once the watched boss is dead, this freezes game time, shows the end menu and prints the total
 * play time. Quit clears the player and the timer, then returns to the start menu.
 */
using UnityEngine;

public class EndgameMenu : MonoBehaviour
{
    [SerializeField] private GameObject endgameMenu;
    [SerializeField] private UnityEngine.UI.Text playTimeText;
    public BossHealth boss3;
    void Start()
    {
    }

    void Update()
    {
        if (boss3.isDead)
        {
            Time.timeScale = 0;
            endgameMenu.SetActive(true);
            System.TimeSpan t = System.TimeSpan.FromSeconds(TimeTracker.Instance.GetPlayTime());
            // TimeSpan splits seconds into parts. For example, 3725 seconds prints as 01:02:05.
            playTimeText.text = string.Format("Total Play Time: {0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        }
    }

    public void Quit()
    {
        // Resets the time scale that Update froze. SceneLoader then sets it to 0 for its wait and
        // back to 1 before loading.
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
