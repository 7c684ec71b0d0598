using UnityEngine;

/// <summary>
/// Counts play time across scenes in one instance that persists. Later copies destroy themselves.
/// </summary>
public class TimeTracker : MonoBehaviour
{
    public static TimeTracker Instance { get; private set; }
    private float playTime = 0f;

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

    void Update()
    {
        // Uses scaled time, so the count stops whenever timeScale is 0, such as during pause menus
        // and SceneLoader waits.
        playTime += Time.deltaTime;
    }

    public float GetPlayTime()
    {
        return playTime;
    }

    public void ResetPlayTime()
    {
        playTime = 0f;
    }
}
