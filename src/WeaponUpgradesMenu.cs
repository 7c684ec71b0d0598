/*
 * Drives the weapon upgrade screen on the same pattern as the character menu, reading the
 * GameManager's weapons list and the "WeaponIndex" key. Start restores the saved index and falls
 * back to 0 when it is past the end of the list. Every change of weapon saves the index, shows
 * that weapon's sprite and name, picks up the WeaponUpgrades on its playable object and rebinds
 * the six buttons. Update then refreshes the skill points, bonus and stats texts each frame while
 * a WeaponUpgrades is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponUpgradesMenu : MonoBehaviour
{
    private GameObject weapon;
    private WeaponUpgrades weaponUpgrades;
    private int index;

    public Button damageButton;
    public Button fireRateButton;
    public Button bulletSpeedButton;
    public Button damageDowngradeButton;
    public Button fireRateDowngradeButton;
    public Button bulletSpeedDowngradeButton;

    [SerializeField] private Image image;
    [SerializeField] private Text name;

    [SerializeField] private Text stats;
    [SerializeField] private Text skillPointsText;
    [SerializeField] private Text damageBonusText;
    [SerializeField] private Text fireRateBonusText;
    [SerializeField] private Text bulletSpeedBonusText;

    private GameManager gameManager;
    private void Start()
    {
        gameManager = GameManager.Instance;

        // A missing key yields 0, so the first weapon is the default.
        index = PlayerPrefs.GetInt("WeaponIndex");
        if (index > gameManager.weapons.Count - 1)
        {
            index = 0;
        }

        ChangeScreen();
    }

    private void Update()
    {
        // Stays null until ChangeScreen finds a WeaponUpgrades on the selected weapon object.
        if (weaponUpgrades != null)
        {
            skillPointsText.text = string.Format("Skill Points: {0}", weaponUpgrades.skillPoints);
            UpdateBonusTexts();
            UpdateStatsText();
        }
    }

    /// <summary>
    /// Resets the current weapon's points through WeaponUpgrades; the new values appear on the next
    /// frame.
    /// </summary>
    public void resetPoints()
    {
        weaponUpgrades.resetSkillPoints();
    }

    private void ChangeScreen()
    {
        PlayerPrefs.SetInt("WeaponIndex", index);
        image.sprite = gameManager.weapons[index].image;
        name.text = gameManager.weapons[index].name;

        weapon = gameManager.weapons[index].playableWeapon;
        weaponUpgrades = weapon.GetComponent<WeaponUpgrades>();

        UpdateStatsText();
        UpdateBonusTexts();

        ClearListeners();
        AssignListeners();
    }

    private void UpdateStatsText()
    {
        stats.text = "Damage: " + weaponUpgrades.GetCurrentDamage() + "\n" +
                     "Fire Rate: " + weaponUpgrades.GetCurrentFireRate() + "\n" +
                     "Bullet speed: " + weaponUpgrades.GetCurrentBulletSpeed();
    }

    /// <summary>
    /// Each bonus is the count times upgradePercentage times 100. Fire rate is shown with a minus
    /// sign, so 2 fire-rate upgrades at 0.1 read -20%.
    /// </summary>
    private void UpdateBonusTexts()
    {

        damageBonusText.text = string.Format("+{0}%", weaponUpgrades.damageUpgrades * weaponUpgrades.upgradePercentage * 100);
        fireRateBonusText.text = string.Format("-{0}%", weaponUpgrades.fireRateUpgrades * weaponUpgrades.upgradePercentage * 100);
        bulletSpeedBonusText.text = string.Format("+{0}%", weaponUpgrades.bulletSpeedUpgrades * weaponUpgrades.upgradePercentage * 100);
    }

    /// <summary>
    /// Clears old handlers so that switching weapons never leaves more than one listener per
    /// button.
    /// </summary>
    private void ClearListeners()
    {
        damageButton.onClick.RemoveAllListeners();
        fireRateButton.onClick.RemoveAllListeners();
        bulletSpeedButton.onClick.RemoveAllListeners();
        damageDowngradeButton.onClick.RemoveAllListeners();
        fireRateDowngradeButton.onClick.RemoveAllListeners();
        bulletSpeedDowngradeButton.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// The handlers read weaponUpgrades when clicked, so they always act on the weapon on screen at
    /// that moment.
    /// </summary>
    private void AssignListeners()
    {
        damageButton.onClick.AddListener(() => {
            weaponUpgrades.UpgradeDamage();
            UpdateStatsText();
        }
        );
        fireRateButton.onClick.AddListener(() => {
            weaponUpgrades.UpgradeFireRate();
            UpdateStatsText();
        }
        );
        bulletSpeedButton.onClick.AddListener(() => {
            weaponUpgrades.UpgradeBulletSpeed();
            UpdateStatsText();
        }
        );
        damageDowngradeButton.onClick.AddListener(() => {
            weaponUpgrades.DowngradeDamage();
            UpdateStatsText();
        }
        );
        fireRateDowngradeButton.onClick.AddListener(() => {
            weaponUpgrades.DowngradeFireRate();
            UpdateStatsText();
        }
        );
        bulletSpeedDowngradeButton.onClick.AddListener(() => {
            weaponUpgrades.DowngradeBulletSpeed();
            UpdateStatsText();
        }
        );
    }
    /// <summary>
    /// Wraps from the last weapon back to index 0.
    /// </summary>
    public void NextWeapon()
    {
        if (index == gameManager.weapons.Count - 1)
        {
            index = 0;
        }
        else
        {
            index++;
        }
        ChangeScreen();
    }

    /// <summary>
    /// Wraps from index 0 to the last weapon.
    /// </summary>
    public void PreviousWeapon()
    {
        if (index == 0)
        {
            index = gameManager.weapons.Count - 1;
        }
        else
        {
            index--;
        }
        ChangeScreen();
    }
}
