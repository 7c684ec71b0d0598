/*
 * A weapon selection screen driven by the WeaponIndex saved in PlayerPrefs. It shows the chosen
 * GameManager weapon's image, name and upgrade stats, and Next and Previous cycle through the list
 * with wrap-around. ChangeScreen saves the index and loads the weapon's skill points into its
 * WeaponUpgrades.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponMenu : MonoBehaviour
{
    private GameObject weapon;
    private string weaponName;
    private WeaponUpgrades weaponUpgrades;
    private int index;

    [SerializeField] private Image image;
    [SerializeField] private Text name;
    [SerializeField] private Text stats;

    private GameManager gameManager;

    void Start()
    {
        gameManager = GameManager.Instance;
        index = PlayerPrefs.GetInt("WeaponIndex");

        // A saved index past the end of the list falls back to 0. For example, 5 with three
        // weapons becomes 0.
        if(index > gameManager.weapons.Count - 1)
        {
            index = 0;
        }

        ChangeScreen();
    }

    void Update()
    {
        if (weaponUpgrades != null)
        {
            UpdateStatsText();
        }

        // Re-reads the saved index every frame, so the screen follows any write to WeaponIndex.
        // NextWeapon and PreviousWeapon save their change through ChangeScreen.
        index = PlayerPrefs.GetInt("WeaponIndex");

        if(index > gameManager.weapons.Count - 1)
        {
            index = 0;
        }

        ChangeScreen();
    }
    
    private void ChangeScreen()
    {
        PlayerPrefs.SetInt("WeaponIndex", index);
        image.sprite = gameManager.weapons[index].image;
        name.text = gameManager.weapons[index].name;
        weapon = gameManager.weapons[index].playableWeapon;
        weaponName = gameManager.weapons[index].name;
        weaponUpgrades = weapon.GetComponent<WeaponUpgrades>();
        // Cargar los puntos de habilidad desde PlayerPrefs
        weaponUpgrades.skillPoints = PlayerPrefs.GetInt(weaponName + "_SkillPoints", 0);
        UpdateStatsText();
    }

    private void UpdateStatsText()
    {
        stats.text = "Damage: " + weaponUpgrades.GetCurrentDamage().ToString() + "\n" + "Fire Rate: " + weaponUpgrades.GetCurrentFireRate().ToString() + "\n" + "Bullet speed: " + weaponUpgrades.GetCurrentBulletSpeed().ToString();
    }

    public void NextWeapon()
    {
        // Wraps from the last weapon to the first. For example, with three weapons, index 2 goes
        // to 0.
        if(index == gameManager.weapons.Count - 1)
        {
            index = 0;
        } else
        {
            index++;
        }

        ChangeScreen();
    }

    public void PreviousWeapon()
    {
        // Wraps from the first weapon to the last. For example, with three weapons, index 0 goes
        // to 2.
        if(index == 0)
        {
            index = gameManager.weapons.Count - 1;
        } else
        {
            index--;
        }

        ChangeScreen();
    }

}
