/*
 * Drives the character upgrade screen. On Start the selected index is restored from PlayerPrefs
 * and reset to 0 if it no longer fits the GameManager's character list; it is saved again on every
 * change. ChangeScreen shows the chosen character's sprite and name, points the menu at that
 * character's PlayerUpgrades and rebinds the six buttons to it. Update rewrites the skill point,
 * bonus and stats texts every frame once a PlayerUpgrades has been found.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesMenu : MonoBehaviour
{
    private GameObject player;
    private PlayerUpgrades playerUpgrades;
    private int index;

    public Button healthButton;
    public Button defenseButton;
    public Button speedButton;
    public Button healthDowngradeButton;
    public Button defenseDowngradeButton;
    public Button speedDowngradeButton;

    [SerializeField] private Image image;
    [SerializeField] private Text name;

    [SerializeField] private Text stats;
    [SerializeField] private Text skillPointsText;
    [SerializeField] private Text healthBonusText;
    [SerializeField] private Text defenseBonusText;
    [SerializeField] private Text speedBonusText;

    private GameManager gameManager;
    private void Start()
    {
        gameManager = GameManager.Instance;

        // GetInt returns 0 when the key was never saved, so a first run starts on the first
        // character.
        index = PlayerPrefs.GetInt("PlayerIndex");
        if (index > gameManager.characters.Count - 1)
        {
            index = 0;
        }

        ChangeScreen();
    }

    private void Update()
    {
        // Null before ChangeScreen has run, or when the character object has no PlayerUpgrades
        // component.
        if (playerUpgrades != null)
        {
            skillPointsText.text = string.Format("Skill Points: {0}", playerUpgrades.skillPoints);
            UpdateBonusTexts();
            UpdateStatsText();
        }
    }

    /// <summary>
    /// The texts pick up the reset values on the next Update.
    /// </summary>
    public void resetPoints()
    {
        playerUpgrades.resetSkillPoints();
    }

    private void ChangeScreen()
    {
        PlayerPrefs.SetInt("PlayerIndex", index);
        image.sprite = gameManager.characters[index].image;
        name.text = gameManager.characters[index].name;

        player = gameManager.characters[index].playableCharacter;
        playerUpgrades = player.GetComponent<PlayerUpgrades>();

        UpdateStatsText();
        UpdateBonusTexts();

        ClearListeners();
        AssignListeners();
    }

    private void UpdateStatsText()
    {
        stats.text = "Health: " + playerUpgrades.GetCurrentHealth() + "\n" +
                     "Defense: " + playerUpgrades.GetCurrentDefense() + "\n" +
                     "Speed: " + playerUpgrades.GetCurrentSpeed();
    }

    /// <summary>
    /// Each bonus is the upgrade count times upgradePercentage times 100; with 3 health upgrades
    /// and a percentage of 0.1 it shows +30%.
    /// </summary>
    private void UpdateBonusTexts()
    {

        healthBonusText.text = string.Format("+{0}%", playerUpgrades.healthUpgrades * playerUpgrades.upgradePercentage * 100);
        defenseBonusText.text = string.Format("+{0}%", playerUpgrades.defenseUpgrades * playerUpgrades.upgradePercentage * 100);
        speedBonusText.text = string.Format("+{0}%", playerUpgrades.speedUpgrades * playerUpgrades.upgradePercentage * 100);
    }

    /// <summary>
    /// Must run before AssignListeners. The handlers read the playerUpgrades field when clicked, so
    /// listeners kept from earlier screens would make one click upgrade the current character
    /// several times.
    /// </summary>
    private void ClearListeners()
    {
        healthButton.onClick.RemoveAllListeners();
        defenseButton.onClick.RemoveAllListeners();
        speedButton.onClick.RemoveAllListeners();
        healthDowngradeButton.onClick.RemoveAllListeners();
        defenseDowngradeButton.onClick.RemoveAllListeners();
        speedDowngradeButton.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// Each handler refreshes the stats text right away rather than waiting for the next Update.
    /// </summary>
    private void AssignListeners()
    {
        healthButton.onClick.AddListener(() => {
            playerUpgrades.UpgradeHealth();
            UpdateStatsText();
        }
        );
        defenseButton.onClick.AddListener(() => {
            playerUpgrades.UpgradeDefense();
            UpdateStatsText();
        }
        );
        speedButton.onClick.AddListener(() => {
            playerUpgrades.UpgradeSpeed();
            UpdateStatsText();
        }
        );
        healthDowngradeButton.onClick.AddListener(() => {
            playerUpgrades.DowngradeHealth();
            UpdateStatsText();
        }
        );
        defenseDowngradeButton.onClick.AddListener(() => {
            playerUpgrades.DowngradeDefense();
            UpdateStatsText();
        }
        );
        speedDowngradeButton.onClick.AddListener(() => {
            playerUpgrades.DowngradeSpeed();
            UpdateStatsText();
        }
        );


    }
    /// <summary>
    /// Wraps around: with three characters, index 2 goes to 0.
    /// </summary>
    public void NextCharacter()
    {
        if (index == gameManager.characters.Count - 1)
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
    /// Wraps the other way: index 0 goes to the last character in the list.
    /// </summary>
    public void PreviousCharacter()
    {
        if (index == 0)
        {
            index = gameManager.characters.Count - 1;
        }
        else
        {
            index--;
        }
        ChangeScreen();
    }
}
