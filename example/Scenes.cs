// The start, which does Unity's part: what each scene holds ("StartMenu", "1", "2", "3", "Dungeon"), built from the game's classes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.U2D;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
    // The singletons every scene holds, so that a scene can also be started on its own (the first ones are kept).
    static void Managers(GameAssets a, string firstTrack)
    {
        // Each manager is a separate root object. GameManager gets copies of the asset lists, so a
        // scene that changes its lists leaves GameAssets untouched.
        var gm = Go("GameManager").Add<GameManager>();
        gm.characters = new List<Characters>(a.Characters); gm.weapons = new List<Weapons>(a.Weapons);
        var sound = Go("SoundManager");
        var sm = sound.Add<SoundManager>();
        // The sound manager plays effects through its own AudioSource, with pitch varied between
        // 0.95 and 1.05.
        sm.efxSource = sound.Add<AudioSource>(); sm.lowPitchRange = 0.95f; sm.highPitchRange = 1.05f;
        var music = Go("MusicManager");
        var mm = music.Add<MusicManager>();
        // The music plays from its own looping source. Its track list starts with the scene's
        // track, as GameAssets.Tracks orders it.
        mm.tracks = a.Tracks(firstTrack); mm.musicSource = music.Add<AudioSource>(); mm.musicSource.loop = true;
        Go("SceneLoader").Add<SceneLoader>();
    }

    /// <summary>
    /// The listeners run in order: this panel closes, then the target panel opens.
    /// </summary>
    static void Back(GameObject panel, GameObject to) => Btn(panel.transform, "Back", Close(panel), Open(to));

    static void Volume(Transform panel, UnityAction<bool> fullscreen, UnityAction<float> music, UnityAction<float> sfx)
    {
        Check(panel, "Fullscreen", fullscreen);
        // Both volume sliders run from -80 to 0, and each passes its value to the listener it is
        // given.
        Slide(panel, "MusicVolume", -80, 0, music);
        Slide(panel, "SFXVolume", -80, 0, sfx);
    }

    public static void StartMenu(GameAssets a)
    {
        Managers(a, "MainMenu");
        // Only the start menu adds a session manager and a connection checker.
        Go("SessionManager").Add<SessionManager>();
        Go("ConnectionChecker").Add<ConnectionChecker>();
        Go("TimeTracker").Add<TimeTracker>();

        var canvas = Go("Canvas");
        var c = canvas.transform;
        // The menu scripts sit on the canvas or on their own panels, and the buttons below call
        // into them directly.
        var start = canvas.Add<StartMenu>();
        // Only the main menu starts active; every other panel waits for a button to open it.
        var main = Panel(c, "MainMenu", true);
        var login = Panel(c, "LoginPanel");
        var profile = Panel(c, "ProfilePanel");
        var shop = Panel(c, "PointShop");
        var upgrades = Panel(c, "UpgradesPanel");
        var weapons = Panel(c, "WeaponsPanel");
        var weaponUpgrades = Panel(c, "WeaponUpgradesPanel");
        var options = Panel(c, "OptionsPanel");

        var m = main.transform;
        Btn(m, "Play", start.Play);
        // Each of these main-menu buttons hides the main menu and then shows its panel.
        foreach (var (name, panel) in new[] { ("Login", login), ("Upgrades", upgrades), ("Weapons", weapons),
            ("WeaponUpgrades", weaponUpgrades), ("Options", options) }) Btn(m, name, Close(main), Open(panel));
        Btn(m, "Exit", start.Exit);

        var lm = canvas.Add<LoginManager>();
        // LoginManager gets the two input fields, the result text and both panels. The type
        // command fills "Name" and "Password" by object name.
        lm.nameInput = Input(login.transform, "Name"); lm.passwordInput = Input(login.transform, "Password");
        lm.resultText = Txt(login.transform, "LoginResult"); lm.loginMenu = login; lm.profileMenu = profile;
        Btn(login.transform, "Login", lm.Login);
        Back(login, main);

        var pmc = canvas.Add<ProfileMenuController>();
        pmc.mainMenu = main; pmc.profile = profile;
        // Nothing here fills ProfileInfo; it starts empty.
        Txt(profile.transform, "ProfileInfo");
        Btn(profile.transform, "PointShop", Close(profile), Open(shop));
        Btn(profile.transform, "Logout", pmc.OnLogoutButtonPressed);
        Back(profile, main);

        var s = shop.transform;
        // PointShopMenu and LoadBGInfo share the shop panel, and LoadPoints calls LoadBGInfo.
        var psm = canvas.Add<PointShopMenu>();
        var lb = canvas.Add<LoadBGInfo>();
        lb.pointShopMenu = shop;
        psm.pointShopMenu = shop; psm.loadBGInfo = lb; psm.upgradeSound = Clip("upgrade");
        psm.status = Txt(s, "StatusMessage");
        // PointViewer only groups the five point texts under the shop panel.
        var viewer = Go("PointViewer", s).transform;
        psm.social = Txt(viewer, "SocialText"); psm.physical = Txt(viewer, "PhysicalText");
        psm.affective = Txt(viewer, "AffectiveText"); psm.cognitive = Txt(viewer, "CognitiveText");
        psm.linguistic = Txt(viewer, "LinguisticText");
        // Each purchase button calls one PointShopMenu method directly.
        Btn(s, "LoadPoints", lb.LoadPoints);
        Btn(s, "BuyDashCooldown", psm.dashCooldownUpgrade);
        Btn(s, "BuyDashDuration", psm.dashDurationUpgrade);
        Btn(s, "BuyDamage", psm.weaponDamageUpgrade);
        Btn(s, "BuyBombRadius", psm.bombRadiusUpgrade);
        Btn(s, "BuyMaxHealth", psm.maxHealthUpgrade);
        Btn(s, "BuySpeed", psm.speedUpgrade);
        Btn(s, "BuyMaxDefense", psm.maxDefenseUpgrade);
        Btn(s, "BuyBombs", psm.increaseBombs);
        Btn(s, "BuyFireRate", psm.fireRateUpgrade);
        Back(shop, profile);

        var u = upgrades.transform;
        var um = upgrades.Add<UpgradesMenu>();
        um.Set("image", Img(u, "CharacterImage")).Set("name", Txt(u, "CharacterName")).Set("stats", Txt(u, "CharacterStats"))
          .Set("skillPointsText", Txt(u, "SkillPoints")).Set("healthBonusText", Txt(u, "HealthBonus"))
          .Set("defenseBonusText", Txt(u, "DefenseBonus")).Set("speedBonusText", Txt(u, "SpeedBonus"));
        // These buttons get no listeners here; only their references are passed to UpgradesMenu.
        um.healthButton = Btn(u, "UpgradeHealth"); um.defenseButton = Btn(u, "UpgradeDefense");
        um.speedButton = Btn(u, "UpgradeSpeed"); um.healthDowngradeButton = Btn(u, "DowngradeHealth");
        um.defenseDowngradeButton = Btn(u, "DowngradeDefense"); um.speedDowngradeButton = Btn(u, "DowngradeSpeed");
        Btn(u, "NextCharacter", um.NextCharacter);
        Btn(u, "PreviousCharacter", um.PreviousCharacter);
        Btn(u, "ResetPoints", um.resetPoints);
        Back(upgrades, main);

        var w = weapons.transform;
        var wm = weapons.Add<WeaponMenu>();
        wm.Set("image", Img(w, "WeaponImage")).Set("name", Txt(w, "WeaponName")).Set("stats", Txt(w, "WeaponStats"));
        Btn(w, "NextWeapon", wm.NextWeapon);
        Btn(w, "PreviousWeapon", wm.PreviousWeapon);
        Back(weapons, main);

        var wu = weaponUpgrades.transform;
        var wum = weaponUpgrades.Add<WeaponUpgradesMenu>();
        wum.Set("image", Img(wu, "WeaponImage")).Set("name", Txt(wu, "WeaponName")).Set("stats", Txt(wu, "WeaponStats"))
           .Set("skillPointsText", Txt(wu, "SkillPoints")).Set("damageBonusText", Txt(wu, "DamageBonus"))
           .Set("fireRateBonusText", Txt(wu, "FireRateBonus")).Set("bulletSpeedBonusText", Txt(wu, "BulletSpeedBonus"));
        // Like the character upgrade buttons, these are created without listeners and passed on to
        // WeaponUpgradesMenu.
        wum.damageButton = Btn(wu, "UpgradeDamage"); wum.fireRateButton = Btn(wu, "UpgradeFireRate");
        wum.bulletSpeedButton = Btn(wu, "UpgradeBulletSpeed"); wum.damageDowngradeButton = Btn(wu, "DowngradeDamage");
        wum.fireRateDowngradeButton = Btn(wu, "DowngradeFireRate");
        wum.bulletSpeedDowngradeButton = Btn(wu, "DowngradeBulletSpeed");
        Btn(wu, "NextWeapon", wum.NextWeapon);
        Btn(wu, "PreviousWeapon", wum.PreviousWeapon);
        Btn(wu, "ResetPoints", wum.resetPoints);
        Back(weaponUpgrades, main);

        var om = canvas.Add<OptionsMainMenu>();
        om.Set("musicMixer", a.MusicMixer).Set("sfxMixer", a.SfxMixer).Set("menuSettings", options).Set("mainMenu", main);
        // The fullscreen toggle and both volume sliders call OptionsMainMenu, and the menu works
        // on the shared mixers.
        Volume(options.transform, om.PantallaCompleta, om.ChangeMusicVolume, om.ChangeSFXVolume);
        Back(options, main);
    }

    static GameObject Camera()
    {
        // The camera is tagged "MainCamera" and sits at z = -10, so the sprites at z = 0 lie in
        // front of it.
        var cam = Go("Main Camera", null, 0, 0, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        var c = cam.Add<Camera>();
        c.orthographic = true;
        // At this size the view is 10.8 units tall and, on that screen, 19.2 units wide, which is
        // a little narrower than a 24 x 10 room.
        c.orthographicSize = 5.4f;   // 100 screen pixels a world unit on the 1920 x 1080 screen
        return cam;
    }

    // Level "1", "2" or "3": three rooms side by side, 26 units apart; the player starts in room "1" at (0, 0),
    // with a row of 20 coins along the bottom of room "1".
    public static void Level(GameAssets a, int n)
    {
        // Each level plays its own track first: "Level1", "Level2" or "Level3".
        Managers(a, "Level" + n);
        Go("TimeTracker").Add<TimeTracker>();

        var cam = Camera();
        var follow = cam.Add<CameraFollow>();
        // The follow bounds of ±100 take in all three rooms, which span x = -12 to 64.
        follow.minX = follow.minY = -100; follow.maxX = follow.maxY = 100;
        cam.Add<PixelPerfectCamera>().assetsPPU = 16;
        var fade = Go("Fade", cam.transform).Add<CanvasGroup>();
        // The fade starts fully transparent.
        fade.alpha = 0;
        var cf = cam.Add<CameraFade>();
        cf.fadeCanvasGroup = fade; cf.fadeSpeed = 1;

        // Only level 1 creates the player from scratch; levels 2 and 3 use a spawn script instead.
        if (n == 1) Go("StartPlayer").Add<StartPlayer>();
        else Go("PlayerSpawn").Add<PlayerSpawn>();

        var rooms = Go("Rooms").transform;
        // The room centres are at x = 0, 26 and 52. Each room is 24 wide, so there is a 2-unit gap
        // between rooms.
        var r1 = Room(rooms, 1);
        var r2 = Room(rooms, 2);
        var r3 = Room(rooms, 3);
        // The shop sits at (6, 3) in room 1, with its three spots at x = 4, 6 and 8.
        var shopObject = Go("Shop", r1, 6, 3);
        var shop = shopObject.Add<Shop>();
        shop.spawnPoints = new[] { -2f, 0f, 2f }.Select((x, i) => Go("ShopSpot" + (i + 1), shopObject.transform, x, 0).transform).ToArray();
        shop.shopItemPrefab = a.ShopItem; shop.availableLoot = a.ShopLoot.ToArray();
        Place(a.Chest, r1, -6, 2);
        // The coins run from x = -9.5 to 9.5, one unit apart, at y = -4 near the room's bottom
        // edge of -5.
        for (int i = 0; i < 20; i++) Place(a.Coin, r1, i - 9.5f, -4);
        // Both enemies go under room 2's inactive "Enemies" container, so they stay inactive until
        // it is switched on.
        Place(a.Chaser, r2.Find("Enemies"), 3, 2);
        Place(a.Turret, r2.Find("Enemies"), 7, -2);
        // The boss for this level goes to room 3's centre under the name "Boss".
        var boss = Place(a.Bosses[n - 1], r3.Find("Enemies"), 0, 0, "Boss");

        var hud = Go("HUD").transform;
        var cc = hud.gameObject.Add<CanvasController>();
        var hu = Go("HealthUI", hud).Add<HealthUI>();
        hu.healthBar = Img(hu.transform, "HealthBar"); hu.healthText = Txt(hu.transform, "HealthText");
        var du = Go("DefenseUI", hud).Add<DefenseUI>();
        du.defenseBar = Img(du.transform, "DefenseBar"); du.defenseText = Txt(du.transform, "DefenseText");
        var coins = Txt(hud, "Coins");
        coins.gameObject.Add<CoinText>().coinText = coins;
        var bombs = Txt(hud, "Bombs");
        bombs.gameObject.Add<BombText>().bombText = bombs;
        var face = Img(hud, "PlayerImage");
        face.gameObject.Add<PlayerImage>().playerImage = face;
        var mm = hud.gameObject.Add<MessageManager>();
        mm.messagePrefab = a.Message; mm.messageContainer = Go("Messages", hud).transform; mm.displayDuration = 2;
        // A single loading panel is shared by CanvasController, PauseMenu and GameOverMenu.
        var loading = Panel(hud, "LoadingPanel");
        Txt(loading.transform, "LoadingText", "Loading...");
        var bossUI = Panel(hud, "BossUI");
        var bi = bossUI.Add<BossImage>();
        bi.bossImage = Img(bossUI.transform, "BossImage");
        var bh = bossUI.Add<BossHealthUI>();
        bh.healthBar = Img(bossUI.transform, "BossHealthBar"); bh.bossImageUI = bi;
        cc.loadingPanel = loading; cc.bossUI = bossUI;

        var pause = Go("PauseMenu");
        var pausePanel = Panel(pause.transform, "PausePanel");
        Txt(pausePanel.transform, "PauseTitle", "Paused");
        var stats = pause.Add<PlayerStats>();
        stats.statsText = Txt(pausePanel.transform, "Stats");
        var inventory = pause.Add<InventoryUI>();
        inventory.itemPrefab = a.InventoryItem; inventory.contentPanel = Go("Inventory", pausePanel.transform).transform;
        var pm = pause.Add<PauseMenu>();
        pm.Set("menuPausa", pausePanel).Set("loadingGameOver", loading);
        pm.playerStats = stats; pm.inventoryUI = inventory;

        var gameOver = Go("GameOverMenu");
        var gameOverPanel = Panel(gameOver.transform, "GameOverPanel");
        Txt(gameOverPanel.transform, "GameOverTitle", "Game Over");
        var gom = gameOver.Add<GameOverMenu>();
        gom.Set("gameOverMenu", gameOverPanel).Set("loadingGameOver", loading).Set("playTimeText", Txt(gameOverPanel.transform, "GameOverTime"));
        Btn(gameOverPanel.transform, "GameOverRestart", gom.Restart);
        Btn(gameOverPanel.transform, "GameOverQuit", gom.Quit);

        var opt = Go("OptionsMenu");
        var optPanel = Panel(opt.transform, "OptionsPanel");
        var om = opt.Add<OptionsMenu>();
        om.Set("musicMixer", a.MusicMixer).Set("sfxMixer", a.SfxMixer).Set("menuSettings", optPanel);
        Volume(optPanel.transform, om.PantallaCompleta, om.ChangeMusicVolume, om.ChangeSFXVolume);
        // Back from the level options returns to the pause panel, not to a main menu.
        Back(optPanel, pausePanel);

        var p = pausePanel.transform;
        Btn(p, "Resume", pm.Resume);
        Btn(p, "Restart", pm.Restart);
        Btn(p, "Quit", pm.Quit);
        Btn(p, "Options", Close(pausePanel), Open(optPanel));

        // Only level 3 has an end screen, and it is linked to that level's boss health.
        if (n == 3)
        {
            var end = Go("EndgameMenu");
            var endPanel = Panel(end.transform, "EndgamePanel");
            Txt(endPanel.transform, "EndgameTitle", "You win!");
            var em = end.Add<EndgameMenu>();
            em.Set("endgameMenu", endPanel).Set("playTimeText", Txt(endPanel.transform, "EndgameTime"));
            em.boss3 = boss.GetComponent<BossHealth>();
            Btn(endPanel.transform, "EndgameQuit", em.Quit);
        }
    }

    // A room of the level: its area (24 x 10, layer Rooms), "Doors" (open: inactive) and "Enemies" (inactive until entered).
    static Transform Room(Transform rooms, int n)
    {
        // Rooms are named "1", "2" and "3", and each is a 24 x 10 trigger on layer Rooms, which
        // touches only the two player layers.
        var go = Go(n.ToString(), rooms, 26 * (n - 1), 0, null, "Rooms");
        go.Box(24, 10, true);
        go.Add<LevelRoom>().RoomNumber = n;
        var doors = Go("Doors", go.transform).transform;
        foreach (float x in new[] { -12f, 12f })
        {
            // The outer sides get no door: room 1 has no left door and room 3 has no right door,
            // so only room 2 has both.
            if ((n == 1 && x < 0) || (n == 3 && x > 0)) continue;
            var door = Go(x < 0 ? "DoorLeft" : "DoorRight", doors, x, 0, "Wall", "Walls");
            door.Box(1, 3);
            door.Art("Door");
            // The doors are tagged "Wall" and put on layer Walls. They start inactive, which
            // leaves the doorway open.
            door.SetActive(false);
        }
        // The enemy container starts inactive, so whatever is placed in it doesn't run until it is
        // switched on.
        Go("Enemies", go.transform).SetActive(false);
        return go.transform;
    }

    public static void Dungeon(GameAssets a)
    {
        // The dungeon scene holds only a camera and the generator; no manager objects are created
        // for it.
        Camera();
        var g = Go("DungeonGenerator").Add<DungeonGenerator>();
        // The generator places 8 rooms, starting with the four-door start room. It gets a final
        // room for each side and its own copy of the room list.
        g.totalRooms = 8; g.initialRoomPrefab = a.StartRoom; g.finalRoomUpPrefab = a.FinalUp;
        g.finalRoomDownPrefab = a.FinalDown; g.finalRoomLeftPrefab = a.FinalLeft; g.finalRoomRightPrefab = a.FinalRight;
        g.roomPrefabs = new List<GameObject>(a.Rooms);
    }
}
