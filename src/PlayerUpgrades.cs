/*
 * Spends a character's skill points on health, defense and speed steps, and keeps the step counts
 * and the resulting stats in PlayerPrefs under keys prefixed by the name of the object's
 * PlayerController. Every public call first runs Load, which rereads the counts and picks the
 * matching entry of GameManager.Instance.characters. Each change ends with Save, which writes and
 * flushes. A step up needs a spare point and a step down needs a step to give back, so the total
 * of points and steps changes only through AddPlayerSkillPoint.
 */
using UnityEngine;

public class PlayerUpgrades : MonoBehaviour
{
    public int skillPoints;
    public int healthUpgrades;
    public int defenseUpgrades;
    public int speedUpgrades;
    public float upgradePercentage = 0.1f;   // Bonus of one step (0.1 = +10%)

    private string playerName;
    private Characters character;

    // Lives on the character prefab, which gets no Awake/Start: every call reads the saved state
    private void Load()
    {
        playerName = GetComponent<PlayerController>().name;

        // The last entry with a matching name wins; with no match, character keeps its earlier
        // value.
        foreach (Characters c in GameManager.Instance.characters)
        {
            if (c.name == playerName)
            {
                character = c;
            }
        }

        // Missing keys read as 0, so a character never saved starts with no points and no steps.
        skillPoints = PlayerPrefs.GetInt(playerName + "_SkillPoints", 0);
        healthUpgrades = PlayerPrefs.GetInt(playerName + "_healthUpgrades", 0);
        defenseUpgrades = PlayerPrefs.GetInt(playerName + "_defenseUpgrades", 0);
        speedUpgrades = PlayerPrefs.GetInt(playerName + "_speedUpgrades", 0);
    }

    private void Save()
    {
        PlayerPrefs.SetInt(playerName + "_SkillPoints", skillPoints);
        PlayerPrefs.SetInt(playerName + "_healthUpgrades", healthUpgrades);
        PlayerPrefs.SetInt(playerName + "_defenseUpgrades", defenseUpgrades);
        PlayerPrefs.SetInt(playerName + "_speedUpgrades", speedUpgrades);

        // Stats read by StartPlayer.setStats on the next run
        PlayerPrefs.SetInt(playerName + "_maxHealth", Mathf.RoundToInt(Upgraded(character.health, healthUpgrades)));
        PlayerPrefs.SetInt(playerName + "_maxDefense", Mathf.RoundToInt(Upgraded(character.defense, defenseUpgrades)));
        PlayerPrefs.SetFloat(playerName + "_speed", Upgraded(character.speed, speedUpgrades));
        PlayerPrefs.Save();
    }

    // Computed in double so that 10% steps give round values
    private float Upgraded(float baseValue, int upgrades)
    {
        // Each step adds upgradePercentage of the base value, linearly: base 10 with 3 steps gives
        // 10 × 1.3 = 13. Save rounds health and defense with RoundToInt, which sends a halfway
        // value to the even neighbour, so base 5 with 3 steps gives 6.5, stored as 6.
        return (float)(baseValue * (1 + upgrades * (double)upgradePercentage));
    }

    public static void AddPlayerSkillPoint(string playerName)
    {
        // Changes only the stored point count by name, with no instance needed; the stored stats
        // stay as they were until the next Save.
        PlayerPrefs.SetInt(playerName + "_SkillPoints", PlayerPrefs.GetInt(playerName + "_SkillPoints", 0) + 1);
        PlayerPrefs.Save();
    }

    public float GetCurrentHealth()
    {
        Load();
        return Upgraded(character.health, healthUpgrades);
    }

    public float GetCurrentDefense()
    {
        Load();
        return Upgraded(character.defense, defenseUpgrades);
    }

    public float GetCurrentSpeed()
    {
        Load();
        return Upgraded(character.speed, speedUpgrades);
    }

    public void UpgradeHealth()
    {
        Load();
        if (skillPoints > 0)
        {
            skillPoints--;
            healthUpgrades++;
            Save();
        }
    }

    public void UpgradeDefense()
    {
        Load();
        if (skillPoints > 0)
        {
            skillPoints--;
            defenseUpgrades++;
            Save();
        }
    }

    public void UpgradeSpeed()
    {
        Load();
        if (skillPoints > 0)
        {
            skillPoints--;
            speedUpgrades++;
            Save();
        }
    }

    public void DowngradeHealth()
    {
        Load();
        if (healthUpgrades > 0)
        {
            healthUpgrades--;
            skillPoints++;
            Save();
        }
    }

    public void DowngradeDefense()
    {
        Load();
        if (defenseUpgrades > 0)
        {
            defenseUpgrades--;
            skillPoints++;
            Save();
        }
    }

    public void DowngradeSpeed()
    {
        Load();
        if (speedUpgrades > 0)
        {
            speedUpgrades--;
            skillPoints++;
            Save();
        }
    }

    public void resetSkillPoints()
    {
        Load();
        // Turns every step back into a point, e.g. 2 points with 1+3+0 steps become 6 points and
        // no steps, and Save then writes base stats.
        skillPoints += healthUpgrades + defenseUpgrades + speedUpgrades;
        healthUpgrades = 0;
        defenseUpgrades = 0;
        speedUpgrades = 0;
        Save();
    }
}
