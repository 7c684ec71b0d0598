/*
 * Main menu settings. Escape closes the settings panel and reopens the main menu. A toggle sets
 * fullscreen, and sliders write the exposed volume parameters on the music and SFX mixers.
 */
using UnityEngine;
using UnityEngine.Audio;

public class OptionsMainMenu : MonoBehaviour
{
    [SerializeField] AudioMixer musicMixer;
    [SerializeField] AudioMixer sfxMixer;
    [SerializeField] private GameObject menuSettings;
    [SerializeField] private GameObject mainMenu;


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && menuSettings.activeSelf == true)
        {
            menuSettings.SetActive(false);
            mainMenu.SetActive(true);
        }
    }

    public void PantallaCompleta(bool pantallaCompleta)
    {
        Screen.fullScreen = pantallaCompleta;
    }

    public void ChangeMusicVolume(float volume)
    {
        // AudioMixer.SetFloat changes nothing and returns false if the mixer exposes no parameter
        // with this name.
        musicMixer.SetFloat("MusicVolume", volume);
    }

    public void ChangeSFXVolume(float volume)
    {
        sfxMixer.SetFloat("SFXVolume", volume);
    }
}
