using System;
using UnityEngine;
using UnityEngine.UI;

public class PointShopMenu : MonoBehaviour
{
    public GameObject pointShopMenu;
    public Text social;
    public Text physical;
    public Text affective;
    public Text cognitive;
    public Text linguistic;
    public Text status;
    public LoadBGInfo loadBGInfo;
    public AudioClip upgradeSound;


    // Méthodes pour gérer les mises à niveau
    public void dashCooldownUpgrade()
    {
        float dashCooldownMultiplier = 0.8f;  // 20% reduction
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_PhysicalPoints() >= purchaseCost)
        {
            foreach (Characters stat in GameManager.Instance.characters)
            {
                PlayerController tmp = stat.playableCharacter.GetComponent<PlayerController>();
                String name = tmp != null ? tmp.name : null;

                if (tmp != null)
                {
                    tmp.reduceDashCooldown(dashCooldownMultiplier);
                }
            }

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_PhysicalPoints() - purchaseCost;

            BGamesWebAux.SetWEB_physicalpoints(remainingPoints);
            loadBGInfo.PostPoints(2, purchaseCost);

            physical.text = "Physical = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }

    }

    public void dashDurationUpgrade()
    {
        float dashDurationAmount = 1.2f;//20% increase
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_CognitivePoints() >= purchaseCost)
        {
            foreach (Characters stat in GameManager.Instance.characters)
            {
                PlayerController tmp = stat.playableCharacter.GetComponent<PlayerController>();
                String name = tmp != null ? tmp.name : null;

                if (tmp != null)
                {
                    tmp.increaseDashDuration(dashDurationAmount);
                }
            }

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_CognitivePoints() - purchaseCost;

            BGamesWebAux.SetWEB_Cognitivepoints(remainingPoints);
            loadBGInfo.PostPoints(4, purchaseCost);

            cognitive.text = "Cognitive = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }
    }

    public void weaponDamageUpgrade()
    {
        float bulletDamageMultiplier = 1.1f;
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_LinguisticPoints() >= purchaseCost)
        {
            foreach (Weapons stat in GameManager.Instance.weapons)
            {
                PlayerWeapon1 tmp = stat.playableWeapon.GetComponent<PlayerWeapon1>();
                Bullet bulletDamage = tmp != null ? tmp.bulletPrefab.GetComponent<Bullet>() : null;
                String name = tmp != null ? tmp.name : null;

                if (bulletDamage != null)
                {
                    bulletDamage.bulletDamage = bulletDamage.bulletDamage * bulletDamageMultiplier;
                    Debug.Log("bullet damage increased to " + bulletDamage.bulletDamage);
                }
            }
            SoundManager.instance.PlaySingle(upgradeSound);

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_LinguisticPoints() - purchaseCost;

            BGamesWebAux.SetWEB_Linguisticpoints(remainingPoints);
            loadBGInfo.PostPoints(5, purchaseCost);

            linguistic.text = "Linguistic = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }
    }

    public void bombRadiusUpgrade()
    {
        float radiusMultiplier = 1.15f;
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_SocialPoints() >= purchaseCost)
        {
            foreach (Characters stat in GameManager.Instance.characters)
            {
                PlayerController tmp1 = stat.playableCharacter.GetComponent<PlayerController>();
                PlayerBomb tmp = tmp1 != null ? tmp1.bombPrefab.GetComponent<PlayerBomb>() : null;
                String name = tmp1 != null ? tmp1.name : null;

                if (tmp != null)
                {
                    tmp.increaseRadius(radiusMultiplier);
                }
            }

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_SocialPoints() - purchaseCost;

            BGamesWebAux.SetWEB_socialpoints(remainingPoints);
            loadBGInfo.PostPoints(1, purchaseCost);

            social.text = "Social = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }
    }

    public void maxHealthUpgrade()
    {
        int healthAmount = 15;
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_AffectivePoints() >= purchaseCost)
        {
            foreach (Characters stat in GameManager.Instance.characters)
            {
                PlayerController tmp = stat.playableCharacter.GetComponent<PlayerController>();
                PlayerHealth tmp1 = stat.playableCharacter.GetComponent<PlayerHealth>();
                String name = tmp != null ? tmp.name : null;

                if (tmp1 != null)
                {
                    tmp1.maxHealth = tmp1.maxHealth + healthAmount;
                }
            }
            SoundManager.instance.PlaySingle(upgradeSound);

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_AffectivePoints() - purchaseCost;

            BGamesWebAux.SetWEB_Affectivepoints(remainingPoints);
            loadBGInfo.PostPoints(3, purchaseCost);

            affective.text = "Affective = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }

    }

    public void speedUpgrade()
    {
        float speedMultiplier = 1.15f;
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_PhysicalPoints() >= purchaseCost)
        {
            foreach (Characters stat in GameManager.Instance.characters)
            {
                PlayerController tmp = stat.playableCharacter.GetComponent<PlayerController>();
                String name = tmp != null ? tmp.name : null;

                if (tmp != null)
                {
                    tmp.speed = tmp.speed * speedMultiplier;
                }
            }
            SoundManager.instance.PlaySingle(upgradeSound);

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_PhysicalPoints() - purchaseCost;

            BGamesWebAux.SetWEB_physicalpoints(remainingPoints);
            loadBGInfo.PostPoints(2, purchaseCost);

            physical.text = "Physical = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }
    }

    public void maxDefenseUpgrade()
    {
        int defenseAmount = 15;
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_AffectivePoints() >= purchaseCost)
        {
            foreach (Characters stat in GameManager.Instance.characters)
            {
                PlayerController tmp = stat.playableCharacter.GetComponent<PlayerController>();
                PlayerHealth tmp1 = stat.playableCharacter.GetComponent<PlayerHealth>();
                String name = tmp != null ? tmp.name : null;

                if (tmp1 != null)
                {
                    tmp1.maxDefense = tmp1.maxDefense + defenseAmount;
                }
            }
            SoundManager.instance.PlaySingle(upgradeSound);

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_AffectivePoints() - purchaseCost;

            BGamesWebAux.SetWEB_Affectivepoints(remainingPoints);
            loadBGInfo.PostPoints(3, purchaseCost);

            affective.text = "Affective = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }

    }

    public void increaseBombs()
    {
        int bombAmount = 1;
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_PhysicalPoints() >= purchaseCost)
        {
            foreach (Characters stat in GameManager.Instance.characters)
            {
                PlayerController tmp = stat.playableCharacter.GetComponent<PlayerController>();
                String name = tmp != null ? tmp.name : null;

                if (tmp != null)
                {
                    tmp.bombs = tmp.bombs + bombAmount;
                }
            }
            SoundManager.instance.PlaySingle(upgradeSound);

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_PhysicalPoints() - purchaseCost;

            BGamesWebAux.SetWEB_physicalpoints(remainingPoints);
            loadBGInfo.PostPoints(2, purchaseCost);

            physical.text = "Physical = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }
    }

    public void fireRateUpgrade()
    {
        float fireRateMultiplier = 0.9f;
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_LinguisticPoints() >= purchaseCost)
        {
            foreach (Weapons stat in GameManager.Instance.weapons)
            {
                PlayerWeapon1 tmp = stat.playableWeapon.GetComponent<PlayerWeapon1>();
                String name = tmp != null ? tmp.name : null;

                if (tmp != null)
                {
                    tmp.fireRate = tmp.fireRate * fireRateMultiplier;
                }
            }
            SoundManager.instance.PlaySingle(upgradeSound);

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_LinguisticPoints() - purchaseCost;

            BGamesWebAux.SetWEB_Linguisticpoints(remainingPoints);
            loadBGInfo.PostPoints(5, purchaseCost);

            linguistic.text = "Linguistic = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }

    }
}
