/*
 * Spends the player's cached point balances on upgrades, one public method per button. Each method
 * checks one balance held by BGamesWebAux against a fixed cost of 100 and changes a stat on every
 * character or weapon listed by GameManager.Instance. It then lowers the cached balance, sends the
 * spend through LoadBGInfo.PostPoints and refreshes that balance's label. The ids passed to
 * PostPoints pair with balances as 1 social, 2 physical, 3 affective, 4 cognitive and 5
 * linguistic. Several upgrades share a balance, so one purchase reduces what is left for the
 * others.
 */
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
    /// <summary>
    /// Must be assigned: PostPoints is called only after the stats and the cached balance have
    /// already changed.
    /// </summary>
    public LoadBGInfo loadBGInfo;
    public AudioClip upgradeSound;


    // Méthodes pour gérer les mises à niveau
    public void dashCooldownUpgrade()
    {
        // Passed unchanged to reduceDashCooldown on every purchase.
        float dashCooldownMultiplier = 0.8f;  // 20% reduction
        int purchaseCost = 100;

        // The check is inclusive: a balance of exactly 100 buys the upgrade and leaves 0.
        if (BGamesWebAux.GetWEB_PhysicalPoints() >= purchaseCost)
        {
            foreach (Characters character in GameManager.Instance.characters)
            {
                // Every character in GameManager.Instance.characters is changed through the
                // GameObject its asset references; one without a PlayerController is skipped.
                PlayerController controller = character.playableCharacter.GetComponent<PlayerController>();

                if (controller != null)
                {
                    controller.reduceDashCooldown(dashCooldownMultiplier);
                }
            }

            status.text = "Upgrade purchased";

            // The balance is read again after the stat changes; with 250 physical points this
            // leaves 150, which is written back to BGamesWebAux and shown.
            int remainingPoints = BGamesWebAux.GetWEB_PhysicalPoints() - purchaseCost;

            BGamesWebAux.SetWEB_physicalpoints(remainingPoints);
            // PostPoints receives the cost of 100, not the remaining balance, as the new_data
            // field of the spend request. It runs as a coroutine, so the local balance is already
            // lowered whatever the server answers.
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

        // Dash duration is the only upgrade paid with cognitive points, id 4.
        if (BGamesWebAux.GetWEB_CognitivePoints() >= purchaseCost)
        {
            foreach (Characters character in GameManager.Instance.characters)
            {
                PlayerController controller = character.playableCharacter.GetComponent<PlayerController>();

                if (controller != null)
                {
                    controller.increaseDashDuration(dashDurationAmount);
                }
            }

            status.text = "Upgrade purchased";

            // Cognitive points fall by 100, for example from 130 to 30.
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
        // Each purchase compounds: a bullet damage of 10 becomes 11, then 12.1.
        float bulletDamageMultiplier = 1.1f;
        int purchaseCost = 100;

        if (BGamesWebAux.GetWEB_LinguisticPoints() >= purchaseCost)
        {
            foreach (Weapons weapon in GameManager.Instance.weapons)
            {
                PlayerWeapon1 playerWeapon = weapon.playableWeapon.GetComponent<PlayerWeapon1>();
                // Damage is changed on the Bullet component of each weapon's bullet prefab;
                // weapons lacking PlayerWeapon1 are skipped.
                Bullet bullet = playerWeapon != null ? playerWeapon.bulletPrefab.GetComponent<Bullet>() : null;

                if (bullet != null)
                {
                    bullet.bulletDamage = bullet.bulletDamage * bulletDamageMultiplier;
                    Debug.Log("bullet damage increased to " + bullet.bulletDamage);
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
        // Passed to increaseRadius on the PlayerBomb of each character's bomb prefab; characters
        // without a PlayerController are skipped.
        float radiusMultiplier = 1.15f;
        int purchaseCost = 100;

        // Bomb radius is the only upgrade paid with social points, id 1.
        if (BGamesWebAux.GetWEB_SocialPoints() >= purchaseCost)
        {
            foreach (Characters character in GameManager.Instance.characters)
            {
                PlayerController controller = character.playableCharacter.GetComponent<PlayerController>();
                PlayerBomb bomb = controller != null ? controller.bombPrefab.GetComponent<PlayerBomb>() : null;

                if (bomb != null)
                {
                    bomb.increaseRadius(radiusMultiplier);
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
        // Added once per purchase: a max health of 100 becomes 115, then 130.
        int healthAmount = 15;
        int purchaseCost = 100;

        // Shares the affective balance with maxDefenseUpgrade.
        if (BGamesWebAux.GetWEB_AffectivePoints() >= purchaseCost)
        {
            foreach (Characters character in GameManager.Instance.characters)
            {
                PlayerHealth playerHealth = character.playableCharacter.GetComponent<PlayerHealth>();

                if (playerHealth != null)
                {
                    // Only maxHealth is raised here; this method does not touch current health.
                    playerHealth.maxHealth = playerHealth.maxHealth + healthAmount;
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
        // Compounds per purchase: a speed of 10 becomes 11.5, then 13.225.
        float speedMultiplier = 1.15f;
        int purchaseCost = 100;

        // Speed shares the physical balance with the dash cooldown and bomb count upgrades.
        if (BGamesWebAux.GetWEB_PhysicalPoints() >= purchaseCost)
        {
            foreach (Characters character in GameManager.Instance.characters)
            {
                PlayerController controller = character.playableCharacter.GetComponent<PlayerController>();

                if (controller != null)
                {
                    controller.speed = controller.speed * speedMultiplier;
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
            foreach (Characters character in GameManager.Instance.characters)
            {
                PlayerHealth playerHealth = character.playableCharacter.GetComponent<PlayerHealth>();

                if (playerHealth != null)
                {
                    playerHealth.maxDefense = playerHealth.maxDefense + defenseAmount;
                }
            }
            SoundManager.instance.PlaySingle(upgradeSound);

            status.text = "Upgrade purchased";

            // Reading the balance after the loop keeps the label in step with the cached value;
            // 100 affective points leave 0.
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
            foreach (Characters character in GameManager.Instance.characters)
            {
                PlayerController controller = character.playableCharacter.GetComponent<PlayerController>();

                if (controller != null)
                {
                    controller.bombs = controller.bombs + bombAmount;
                }
            }
            SoundManager.instance.PlaySingle(upgradeSound);

            status.text = "Upgrade purchased";

            int remainingPoints = BGamesWebAux.GetWEB_PhysicalPoints() - purchaseCost;

            BGamesWebAux.SetWEB_physicalpoints(remainingPoints);
            loadBGInfo.PostPoints(2, purchaseCost);

            // Only the physical label changes; the other labels keep their values.
            physical.text = "Physical = " + remainingPoints.ToString();
        }
        else
        {
            status.text = "Not enough points to buy this upgrade";
        }
    }

    public void fireRateUpgrade()
    {
        // Multiplies fireRate by 0.9 on each purchase: 0.5 becomes 0.45, then 0.405.
        float fireRateMultiplier = 0.9f;
        int purchaseCost = 100;

        // Fire rate and weapon damage both draw on the linguistic balance, id 5.
        if (BGamesWebAux.GetWEB_LinguisticPoints() >= purchaseCost)
        {
            foreach (Weapons weapon in GameManager.Instance.weapons)
            {
                PlayerWeapon1 playerWeapon = weapon.playableWeapon.GetComponent<PlayerWeapon1>();

                if (playerWeapon != null)
                {
                    // The change goes to the PlayerWeapon1 component of each weapon object
                    // GameManager lists; weapons without it are skipped.
                    playerWeapon.fireRate = playerWeapon.fireRate * fireRateMultiplier;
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
