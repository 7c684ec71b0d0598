/*
 * Spends a weapon's skill points on damage, fire-rate and bullet-speed steps, and keeps the counts
 * and the resulting stats in PlayerPrefs under keys prefixed by the name of the object's
 * PlayerWeapon1. Every public call begins with Load, which rereads the counts and picks the
 * matching entry of GameManager.Instance.weapons. Each change ends with Save, which writes and
 * flushes. A step up needs a spare point and a step down needs a step to give back, so the total
 * changes only through AddWeaponSkillPoint.
 */
using UnityEngine;

public class WeaponUpgrades : MonoBehaviour
{
    public int skillPoints;
    public int damageUpgrades;
    public int fireRateUpgrades;
    public int bulletSpeedUpgrades;
    public float upgradePercentage = 0.1f;   // Bonus of one step (0.1 = +10%)

    private string weaponName;
    private Weapons weapon;

    // Lives on the weapon prefab, which gets no Awake/Start: every call reads the saved state
    private void Load()
    {
        weaponName = GetComponent<PlayerWeapon1>().name;

        foreach (Weapons w in GameManager.Instance.weapons)
        {
            if (w.name == weaponName)
            {
                weapon = w;
            }
        }

        // Missing keys read as 0. Keys depend only on the weapon's name, so two weapons with the
        // same name share points and steps.
        skillPoints = PlayerPrefs.GetInt(weaponName + "_SkillPoints", 0);
        damageUpgrades = PlayerPrefs.GetInt(weaponName + "_damageUpgrades", 0);
        fireRateUpgrades = PlayerPrefs.GetInt(weaponName + "_fireRateUpgrades", 0);
        bulletSpeedUpgrades = PlayerPrefs.GetInt(weaponName + "_bulletSpeedUpgrades", 0);
    }

    private void Save()
    {
        PlayerPrefs.SetInt(weaponName + "_SkillPoints", skillPoints);
        PlayerPrefs.SetInt(weaponName + "_damageUpgrades", damageUpgrades);
        PlayerPrefs.SetInt(weaponName + "_fireRateUpgrades", fireRateUpgrades);
        PlayerPrefs.SetInt(weaponName + "_bulletSpeedUpgrades", bulletSpeedUpgrades);

        // Stats read by StartPlayer.setStats on the next run
        PlayerPrefs.SetFloat(weaponName + "_damage", Upgraded(weapon.damage, damageUpgrades));
        // Fire-rate steps are passed negated, so base 0.5 with 2 steps gives 0.5 × (1 − 0.2) =
        // 0.4. All three stats are stored as unrounded floats.
        PlayerPrefs.SetFloat(weaponName + "_fireRate", Upgraded(weapon.fireRate, -fireRateUpgrades));
        PlayerPrefs.SetFloat(weaponName + "_bulletSpeed", Upgraded(weapon.bulletSpeed, bulletSpeedUpgrades));
        PlayerPrefs.Save();
    }

    // Computed in double so that 10% steps give round values
    private float Upgraded(float baseValue, int upgrades)
    {
        // The value grows linearly with the step count and is computed in double before the cast:
        // base 8 with 3 steps and 0.1 gives 8 × 1.3 = 10.4.
        return (float)(baseValue * (1 + upgrades * (double)upgradePercentage));
    }

    public static void AddWeaponSkillPoint(string weaponName)
    {
        // Adds a point in storage by name, with no instance needed; stats saved earlier stay
        // unchanged.
        PlayerPrefs.SetInt(weaponName + "_SkillPoints", PlayerPrefs.GetInt(weaponName + "_SkillPoints", 0) + 1);
        PlayerPrefs.Save();
    }

    public float GetCurrentDamage()
    {
        Load();
        return Upgraded(weapon.damage, damageUpgrades);
    }

    // Fire rate is the delay between shots, so each step lowers it
    public float GetCurrentFireRate()
    {
        Load();
        return Upgraded(weapon.fireRate, -fireRateUpgrades);
    }

    public float GetCurrentBulletSpeed()
    {
        Load();
        return Upgraded(weapon.bulletSpeed, bulletSpeedUpgrades);
    }

    public void UpgradeDamage()
    {
        Load();
        if (skillPoints > 0)
        {
            skillPoints--;
            damageUpgrades++;
            Save();
        }
    }

    public void UpgradeFireRate()
    {
        Load();
        if (skillPoints > 0)
        {
            skillPoints--;
            fireRateUpgrades++;
            Save();
        }
    }

    public void UpgradeBulletSpeed()
    {
        Load();
        if (skillPoints > 0)
        {
            skillPoints--;
            bulletSpeedUpgrades++;
            Save();
        }
    }

    public void DowngradeDamage()
    {
        Load();
        if (damageUpgrades > 0)
        {
            damageUpgrades--;
            skillPoints++;
            Save();
        }
    }

    public void DowngradeFireRate()
    {
        Load();
        if (fireRateUpgrades > 0)
        {
            fireRateUpgrades--;
            skillPoints++;
            Save();
        }
    }

    public void DowngradeBulletSpeed()
    {
        Load();
        if (bulletSpeedUpgrades > 0)
        {
            bulletSpeedUpgrades--;
            skillPoints++;
            Save();
        }
    }

    public void resetSkillPoints()
    {
        Load();
        // Gives back every step as a point, e.g. 1 point with 2+0+1 steps becomes 4, and Save then
        // writes base stats.
        skillPoints += damageUpgrades + fireRateUpgrades + bulletSpeedUpgrades;
        damageUpgrades = 0;
        fireRateUpgrades = 0;
        bulletSpeedUpgrades = 0;
        Save();
    }
}
