/*
 * In-game settings panel. Escape hides it while it is open, a toggle sets fullscreen, and sliders
 * write the music and SFX mixers' exposed volume parameters.
 */
using UnityEngine;
using UnityEngine.Audio;

public class OptionsMenu : MonoBehaviour
{
    [SerializeField] AudioMixer musicMixer;
    [SerializeField] AudioMixer sfxMixer;
    [SerializeField] private GameObject menuSettings;


    private void Update()
    {
        // Acts only while the panel is shown. Unlike the main menu version, it reopens no other
        // panel.
        if (Input.GetKeyDown(KeyCode.Escape) && menuSettings.activeSelf == true)
        {
            menuSettings.SetActive(false);
        }
    }

    public void PantallaCompleta(bool pantallaCompleta)
    {
        Screen.fullScreen = pantallaCompleta;
    }

    public void ChangeMusicVolume(float volume)
    {
        musicMixer.SetFloat("MusicVolume", volume);
    }

    public void ChangeSFXVolume(float volume)
    {
        sfxMixer.SetFloat("SFXVolume", volume);
    }
}
