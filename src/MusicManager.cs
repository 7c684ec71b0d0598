/*
 * Keeps one music player alive across scene loads and cross-fades between named tracks. Awake
 * keeps the first instance and destroys later copies. Start saves the source's volume as full
 * volume and loops the first track. PlayMusic finds a track by name and stops any running fade
 * before starting FadeToTrack, so only one fade at a time drives the volume.
 */
using System.Collections;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager Instance;

    public MusicTrack[] tracks;
    public AudioSource musicSource;

    private float musicVolume;
    private Coroutine fadeCoroutine;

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

    void Start()
    {
        musicVolume = musicSource.volume;
        musicSource.loop = true;

        // La primera pista es la del menú principal
        musicSource.clip = tracks[0].clip;
        musicSource.Play();
    }

    public void PlayMusic(string trackName, float fadeDuration)
    {
        foreach (MusicTrack track in tracks)
        {
            if (track.trackName == trackName)
            {
                if (fadeCoroutine != null)
                {
                    StopCoroutine(fadeCoroutine);
                }
                fadeCoroutine = StartCoroutine(FadeToTrack(track.clip, fadeDuration));
                return;
            }
        }

        // An unknown name leaves the current music playing as it is.
        Debug.LogWarning("No se encontró la pista de música: " + trackName);
    }

    // Vuelve a empezar la música de la partida, "Level1", desde el principio
    public void RestartMusic(float fadeDuration)
    {
        PlayMusic("Level1", fadeDuration);
    }

    public void PauseMusic()
    {
        musicSource.Pause();
    }

    public void ResumeMusic()
    {
        musicSource.UnPause();
    }

    // Usa el tiempo sin escalar: SceneLoader detiene el tiempo mientras espera
    IEnumerator FadeToTrack(AudioClip clip, float fadeDuration)
    {
        // The fade starts from the current volume, which may already be partly down if an earlier
        // fade was stopped. Each half lasts fadeDuration of unscaled time, e.g. 1 second out, then
        // 1 second in.
        float startVolume = musicSource.volume;
        float elapsedTime = 0f;

        while (elapsedTime < fadeDuration)
        {
            elapsedTime += Time.unscaledDeltaTime;
            musicSource.volume = Mathf.Lerp(startVolume, 0f, elapsedTime / fadeDuration);
            yield return null;
        }

        musicSource.Stop();
        musicSource.clip = clip;
        musicSource.Play();

        elapsedTime = 0f;
        while (elapsedTime < fadeDuration)
        {
            elapsedTime += Time.unscaledDeltaTime;
            musicSource.volume = Mathf.Lerp(0f, musicVolume, elapsedTime / fadeDuration);
            yield return null;
        }

        // With fadeDuration 0 or less, both loops are skipped, so this line alone restores full
        // volume after the switch.
        musicSource.volume = musicVolume;
        fadeCoroutine = null;
    }
}
