/*
 * Drives the StartMenu scene with click, type and press commands, and checks the printed UI, the
 * session and the saved PlayerPrefs. Tests that log in or load points first start the bGames
 * server from GameTest. Each start reads the players file again, so points spent in one test do
 * not carry into the next. LogIn and Shop build the command lists for logging in and for opening
 * the point shop with points loaded. The remaining tests work offline, on skill points added
 * through PlayerUpgrades and WeaponUpgrades.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start menu, played through the StartMenu scene.
public class MenuTests : GameTest
{
    /// <summary>
    /// The first "click Login" opens the form and the second submits it. The 0.1 s wait lets the
    /// server's reply arrive.
    /// </summary>
    static string[] LogIn(string name, string password) =>
        new[] { "click Login", "type Name " + name, "type Password " + password, "click Login", "wait 0.1" };

    /// <summary>
    /// From the profile, PointShop then LoadPoints fetch the player's five attribute totals from
    /// the server.
    /// </summary>
    static string[] Shop(string name, string password) =>
        LogIn(name, password).Concat(new[] { "click PointShop", "click LoadPoints", "wait 0.1" }).ToArray();

    /// <summary>
    /// Joins with Environment.NewLine so a block of consecutive UI lines must appear together and
    /// in this order.
    /// </summary>
    static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);

    static GameObject Character(int i) => GameManager.Instance.characters[i].playableCharacter;

    [Fact]
    public void LoginOpensTheProfileAndStartsTheSession()
    {
        StartServer();
        Play("StartMenu", LogIn("pedro", "pedro123"));
        string shown = Run("show");

        Assert.Contains("ProfileInfo: Bienvenido, pedro!  | Edad: 25  | Mail: pedro@bgames.cl", shown);
        Assert.Contains("Buttons: PointShop, Logout, Back", shown);
        Assert.True(SessionManager.Instance.IsLoggedIn);
        // The server's id for this name and password is 1, and the login keeps it in BGamesData.
        Assert.Equal(1, BGamesData.bGamesUser.id_players);
    }

    [Fact]
    public void LoginRefusesEmptyFieldsAWrongPasswordAndAServerDown()
    {
        // No server is running yet, so the first attempt fails with the connection message.
        string down = Play("StartMenu", LogIn("pedro", "pedro123").Append("show").ToArray());
        string empty = Run("type Name pedro", "click Login", "show");
        StartServer();
        // With the server up, the wrong password "pedro12" gives the failed-login message, and no
        // session is opened.
        string wrong = Run("type Password pedro12", "click Login", "wait 0.1", "show");

        Assert.Contains("LoginResult: Usuario y/o password incorrectos. Error de conexion con el servidor.", down);
        Assert.Contains("LoginResult: Por favor ingrese nombre y password.", empty);
        Assert.Contains("LoginResult: Login fallido. Usuario o password incorrectos.", wrong);
        Assert.False(SessionManager.Instance.IsLoggedIn);
    }

    [Fact]
    public void LogoutEndsTheSessionAndReturnsToTheMainMenu()
    {
        StartServer();
        Play("StartMenu", Shop("pedro", "pedro123"));
        // Back leaves the point shop for the profile, and Logout ends the session and shows the
        // main menu's buttons.
        string shown = Run("click Back", "click Logout", "show");
        Assert.Contains("Buttons: Play, Login, Upgrades, Weapons, WeaponUpgrades, Options, Exit", shown);
        Assert.False(SessionManager.Instance.IsLoggedIn);
    }

    [Fact]
    public void ConnectionCheckerFollowsTheServerStoppingAndStarting()
    {
        var changes = new List<bool>();
        // The event is static, so the handler is removed in finally to keep this list from
        // collecting changes during later tests.
        ConnectionChecker.ConnectionStatusChanged record = changes.Add;
        ConnectionChecker.OnConnectionStatusChanged += record;
        try
        {
            StartServer();
            Play("StartMenu", "wait 0.1");
            Assert.True(ConnectionChecker.Instance.IsConnected);
            StopServer();
            // Within 5.5 s of the server stopping, the checker reports it gone, and within 5.5 s
            // of the restart, back.
            Run("wait 5.5");
            Assert.False(ConnectionChecker.Instance.IsConnected);
            StartServer();
            Run("wait 5.5");
            Assert.True(ConnectionChecker.Instance.IsConnected);
            // The changes start with a false ahead of the first true, then one false for the stop
            // and one true for the restart.
            Assert.Equal(new[] { false, true, false, true }, changes);
        }
        finally { ConnectionChecker.OnConnectionStatusChanged -= record; }
    }

    [Fact]
    public void LoadPointsFillsThePointViewerAndTheStatus()
    {
        StartServer();
        string shown = Play("StartMenu", Shop("juan", "juan789").Append("show").ToArray());
        // These totals come from the server's players file for this login.
        Assert.Contains(Lines("StatusMessage: Points loaded successfully", "SocialText: Social = 120", "PhysicalText: Physical = 80",
            "AffectiveText: Affective = 200", "CognitiveText: Cognitive = 100", "LinguisticText: Linguistic = 0"), shown);

        StopServer();
        // With the server stopped, LoadPoints shows the connection error instead of points.
        Assert.Contains("StatusMessage: Can't connect to the server.", Run("click LoadPoints", "wait 0.1", "show"));
    }

    [Fact]
    public void TheNinePurchasesSpendThePointsAndUpgradeEveryCharacterAndWeapon()
    {
        StartServer();
        Play("StartMenu", Shop("pedro", "pedro123"));
        // Each of the nine buy buttons spends server points once. The status line and the five
        // totals show the result.
        string shown = Run("click BuyDashCooldown", "click BuyDashDuration", "click BuyDamage", "click BuyBombRadius", "click BuyMaxHealth",
            "click BuySpeed", "click BuyMaxDefense", "click BuyBombs", "click BuyFireRate", "wait 0.1", "show");

        Assert.Contains(Lines("StatusMessage: Upgrade purchased", "SocialText: Social = 200", "PhysicalText: Physical = 0",
            "AffectiveText: Affective = 100", "CognitiveText: Cognitive = 200", "LinguisticText: Linguistic = 100"), shown);
        var rogue = Character(1).GetComponent<PlayerController>();
        var health = Character(1).GetComponent<PlayerHealth>();
        // For the character at index 1 (Rogue), max health 80 → 95, defense 30 → 45 and bombs
        // reach 4. Speed goes 6 → 6.9 (×1.15). The Blaster's damage reaches 22 and its fire rate
        // 0.18.
        Assert.Equal((95, 45, 4), (health.maxHealth, health.maxDefense, rogue.bombs));
        var blaster = GameManager.Instance.weapons[0].playableWeapon.GetComponent<PlayerWeapon1>();
        float[] stats = { rogue.speed, rogue.dashCooldown, rogue.dashDuration, rogue.bombPrefab.GetComponent<PlayerBomb>().explosionRadius,
            blaster.bulletPrefab.GetComponent<Bullet>().bulletDamage, blaster.fireRate };
        // Rounded to 2 decimals because float products such as 6 × 1.15 are not exact.
        Assert.Equal(new[] { 6.9, 0.8, 0.36, 3.45, 22, 0.18 }, stats.Select(v => Math.Round(v, 2)));
    }

    [Fact]
    public void APurchaseWithoutEnoughPointsIsRefused()
    {
        StartServer();
        Play("StartMenu", Shop("maria", "maria456"));
        // This player's 50 Affective points fall short of BuyMaxHealth's price. The points stay
        // and character 0 keeps 100 max health.
        string shown = Run("click BuyMaxHealth", "wait 0.1", "show");

        Assert.Contains("StatusMessage: Not enough points to buy this upgrade", shown);
        Assert.Contains("AffectiveText: Affective = 50", shown);
        Assert.Equal(100, Character(0).GetComponent<PlayerHealth>().maxHealth);
    }

    [Fact]
    public void APurchaseIsSpentOnTheServer()
    {
        StartServer();
        Play("StartMenu", Shop("pedro", "pedro123").Append("click BuyBombRadius").Append("wait 0.1").ToArray());
        // The second Play restarts the menu and logs in again, so the totals shown come back from
        // the server rather than from the earlier session.
        string reloaded = Play("StartMenu", Shop("pedro", "pedro123").Append("show").ToArray());

        Assert.Contains("SocialText: Social = 200", reloaded);
    }

    [Fact]
    public void UpgradesMenuSpendsAndResetsTheChosenCharactersSkillPoints()
    {
        Play("StartMenu");
        PlayerUpgrades.AddPlayerSkillPoint("Rogue");
        PlayerUpgrades.AddPlayerSkillPoint("Rogue");
        // NextCharacter moves to Rogue. The two points go into health (80 → 88, +10%) and speed (6
        // → 6.6, +10%), leaving 0.
        string upgraded = Run("click Upgrades", "click NextCharacter", "click UpgradeHealth", "click UpgradeSpeed", "show");
        Assert.Contains(Lines("CharacterName: Rogue", "CharacterStats: Health: 88 | Defense: 30 | Speed: 6.6", "SkillPoints: Skill Points: 0",
            "HealthBonus: +10%", "DefenseBonus: +0%", "SpeedBonus: +10%"), upgraded);
        // The choice and the upgraded stats are saved as PlayerIndex and "Rogue_"-prefixed
        // PlayerPrefs.
        Assert.Equal((1, 88, 6.6f), (PlayerPrefs.GetInt("PlayerIndex"), PlayerPrefs.GetInt("Rogue_maxHealth"), PlayerPrefs.GetFloat("Rogue_speed")));

        // ResetPoints returns both points and puts the stats back to 80 and 6.
        string reset = Run("click ResetPoints", "wait 0.1", "show");
        Assert.Contains(Lines("CharacterName: Rogue", "CharacterStats: Health: 80 | Defense: 30 | Speed: 6", "SkillPoints: Skill Points: 2"), reset);
        Assert.Equal(80, PlayerPrefs.GetInt("Rogue_maxHealth"));
    }

    [Fact]
    public void WeaponMenuChoosesTheWeapon()
    {
        string shown = Play("StartMenu", "click Weapons", "click PreviousWeapon", "show");

        // PreviousWeapon lands on Launcher, saved as WeaponIndex 1.
        Assert.Contains(Lines("WeaponName: Launcher", "WeaponStats: Damage: 20 | Fire Rate: 0.5 | Bullet speed: 8"), shown);
        Assert.Equal(1, PlayerPrefs.GetInt("WeaponIndex"));
    }

    [Fact]
    public void WeaponUpgradesMenuSpendsTheWeaponsSkillPoints()
    {
        Play("StartMenu");
        WeaponUpgrades.AddWeaponSkillPoint("Blaster");
        WeaponUpgrades.AddWeaponSkillPoint("Blaster");
        string shown = Run("click WeaponUpgrades", "click UpgradeDamage", "click UpgradeFireRate", "show");

        // The two points raise damage 20 → 22 (+10%) and lower fire rate 0.2 → 0.18 (−10%). Both
        // are saved as "Blaster_" floats.
        Assert.Contains(Lines("WeaponName: Blaster", "WeaponStats: Damage: 22 | Fire Rate: 0.18 | Bullet speed: 10", "SkillPoints: Skill Points: 0",
            "DamageBonus: +10%", "FireRateBonus: -10%", "BulletSpeedBonus: +0%"), shown);
        Assert.Equal((22f, 0.18f), (PlayerPrefs.GetFloat("Blaster_damage"), PlayerPrefs.GetFloat("Blaster_fireRate")));
    }

    // A step down at zero steps gives no point; a step up at zero points takes no step.
    [Fact]
    public void UpgradeStepsStopAtZeroPointsAndZeroSteps()
    {
        Play("StartMenu");
        PlayerUpgrades.AddPlayerSkillPoint("Knight");
        WeaponUpgrades.AddWeaponSkillPoint("Blaster");
        // With one point each, the Knight and the Blaster follow the same path: the downgrade at
        // zero steps does nothing, the first upgrade spends the point, and the second finds none.
        Run("click Upgrades", "click DowngradeDefense", "click UpgradeDefense", "click UpgradeDefense", "click Back",
            "click WeaponUpgrades", "click DowngradeBulletSpeed", "click UpgradeBulletSpeed", "click UpgradeBulletSpeed");

        Assert.Equal((0, 1), (PlayerPrefs.GetInt("Knight_SkillPoints"), PlayerPrefs.GetInt("Knight_defenseUpgrades")));
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("Blaster_SkillPoints"), PlayerPrefs.GetInt("Blaster_bulletSpeedUpgrades")));
    }

    // The start menu's options, then the level's (from the pause menu).
    [Fact]
    public void OptionsSetTheScreenAndVolumesAndEscapeClosesThem()
    {
        // The slider values go to the mixers' MusicVolume and SFXVolume parameters. Escape closes
        // the options and shows the main menu's buttons again.
        string shown = Play("StartMenu", "click Options", "click Fullscreen false", "click MusicVolume -20", "click SFXVolume -10",
            "press Escape", "show");
        Game.Assets.MusicMixer.GetFloat("MusicVolume", out float music);
        Game.Assets.SfxMixer.GetFloat("SFXVolume", out float sfx);
        Assert.Equal((false, -20f, -10f), (Screen.fullScreen, music, sfx));
        Assert.Contains("Buttons: Play, Login, Upgrades, Weapons, WeaponUpgrades, Options, Exit", shown);

        // In a level, the options open from the pause menu and set the same mixer. Escape closes
        // them, so the slider is missing from the listing.
        shown = Play("1", "wait 0.1", "press Escape", "click Options", "click MusicVolume -30", "press Escape", "show");
        Game.Assets.MusicMixer.GetFloat("MusicVolume", out music);
        Assert.Equal(-30f, music);
        Assert.DoesNotContain("MusicVolume: [slider]", shown);
    }

    [Fact]
    public void PlayStartsARunWithTheChosenCharacterWeaponAndSavedStats()
    {
        Play("StartMenu");
        // The choices and saved stats are set before Play is clicked, so the run reads them when
        // it spawns the character and weapon.
        PlayerPrefs.SetInt("PlayerIndex", 1);
        PlayerPrefs.SetInt("WeaponIndex", 1);
        PlayerPrefs.SetInt("Rogue_maxHealth", 96);
        PlayerPrefs.SetFloat("Launcher_damage", 25);
        string shown = Run("click Play", "wait 3", "look", "show");

        Assert.Contains("Sound: Level1", shown);
        // The Rogue spawns at the origin with the Launcher 0.2 below it. Health shows the saved
        // 96, and the Launcher's bullet carries the saved damage of 25.
        Assert.Contains(Lines("Rogue(Clone) (0, 0)", "Launcher(Clone) (0, -0.2)"), shown);
        Assert.Contains("HealthText:  96", shown);
        Assert.Equal(25f, Find<PlayerWeapon1>().bulletPrefab.GetComponent<Bullet>().bulletDamage);
        // The static playerTransform points at the spawned player.
        Assert.Same(Find<PlayerController>().transform, PlayerController.playerTransform);
    }

    [Fact]
    public void PlayWaitsTwoSecondsOfUnscaledTimeWhileTheGameIsStopped()
    {
        // Clicking Play stops game time, but the scene change still comes on unscaled time: not
        // after 1.8 s, done by 2.2 s.
        Play("StartMenu", "click Play");
        Assert.Equal(0f, Time.timeScale);
        Run("wait 1.8");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Run("wait 0.4");
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<PlayerController>());
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        Play("StartMenu", "click Exit");
        // Exit asks the application to quit, which Application.quitRequested records.
        Assert.True(Application.quitRequested);
    }
}
