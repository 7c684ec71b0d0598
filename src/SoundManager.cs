using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource efxSource;                // Fuente de los efectos de sonido
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Reproduce un efecto una vez con el tono normal
    public void PlaySingle(AudioClip clip)
    {
        efxSource.pitch = 1f;
        efxSource.clip = clip;
        efxSource.Play();
    }

    // Reproduce un efecto con un tono aleatorio
    public void RandomizeSfx(AudioClip clip)
    {
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);

        efxSource.pitch = randomPitch;
        efxSource.clip = clip;
        efxSource.Play();
    }
}
